/*
 * Keeps a static registry of asset-type descriptors, which InitAssetTypeDic fills once into a list
 * and a dictionary keyed by mark; later calls return early because the dictionary is already set.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetType
{
	public static Dictionary<string, AssetType> assetTypeDic;
	public static List<AssetType> assetTypeList;

	public string name;
	public string type;
	public string mark;
	public int index;

	public AssetType(string _mark, string _name, string _type, int _index)
	{
		mark = _mark;
		name = _name;
		type = _type;
		index = _index;
	}

	public static void InitAssetTypeDic()
	{
		if (assetTypeDic != null)
		{
			return;
		}

		assetTypeList = new List<AssetType>();

        // Count is read before Add, so each index equals the entry's list position: 0 here, 1 for
        // the next entry.
        assetTypeList.Add(new AssetType("area", "area/area_", "area", assetTypeList.Count));
		assetTypeList.Add(new AssetType("background", "background/background", "background", assetTypeList.Count));

		assetTypeDic = new Dictionary<string, AssetType>();
		for (var i = 0 ; i < assetTypeList.Count ; i++)
		{
			var item = assetTypeList[i];
			assetTypeDic.Add(item.mark, item);
		}
	}
}
