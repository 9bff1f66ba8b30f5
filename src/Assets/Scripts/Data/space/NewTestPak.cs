/*
 * A button handler that instantiates the asset named "7" from the "Moster" asset bundle when the
 * bundle manager returns that bundle, and logs a debug message when it does not.
 */
using UnityEngine;



//加载素材构造类
public class NewTestPak : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnClick()
    {
        AssetBundle  ab = WelroTro.WelrotroAssetBundleManager.GetAssetBunld("Moster");
        if (ab != null)
        {
            GameObject  gameObject= Instantiate(ab.Load("7")) as GameObject;
        }
        else
        {
            GameObject gameObject = ab != null ? Instantiate(ab.Load("7")) as GameObject : null;
            if (gameObject == null)
            {
                Debuger.Log("Kong");
            }
        }
    }




}
