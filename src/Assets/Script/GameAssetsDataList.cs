/*
 * A lazily created singleton that caches prefabs loaded from an asset bundle under string keys.
 * Only "Big_Map" is handled, loading big_map_1 to big_map_6.
 */
using System.Collections;
using UnityEngine;

public class GameAssetsData
{
	public string key;
	
	public GameObject obj;
}

public class GameAssetsDataList
{
	private ArrayList assets = new ArrayList();
	
	private static GameAssetsDataList _Instance = null;
	
	public static GameAssetsDataList GetInstance()
	{
		if(_Instance == null)
		{
			_Instance = new GameAssetsDataList();
		}
		return _Instance;
	}
	
	public void DepositAsset(string assetName,AssetBundle assetbund)
	{
		if(assetName.Equals("Big_Map"))
		{
			for(int i = 0;i < 6;i ++)
			{
				GameAssetsData Intheir = new GameAssetsData();
				Intheir.key = "big_map_"+(i+1);
				// If the load does not yield a GameObject, the entry is still added with obj null.
				Intheir.obj = assetbund.Load("big_map_"+(i+1)) as GameObject;
				assets.Add(Intheir);
			}
			Debuger.Log("存储成功！");
		}
	}
	
	public GameObject GetPrefabs(string key)
	{
		// Linear search; with duplicate keys from repeated deposits, the first match wins; returns
		// null when no key matches.
		foreach(GameAssetsData aasd in assets)
		{
			if(aasd.key.Equals(key))
			{
				return aasd.obj;
			}
		}
		return null;
	}
}
