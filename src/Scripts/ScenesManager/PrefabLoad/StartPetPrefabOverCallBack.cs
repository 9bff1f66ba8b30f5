/*
 * Last step of the startup chain: Enter runs directly because CheckAssets is false. It loads the
 * PublicTexture and Blocks bundles, then hands over to the LoginBtnJudge on this GameObject.
 */
using WelroTro;

 /// <summary>
/// 启动时候伙伴预设的监听读取完毕
/// </summary>
public class StartPetPrefabOverCallBack : LoadAssetBundleClass
{
    public override bool CheckAssets()
    {
      return false;
    }

    public override void Enter()
    {
        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter StartPetPrefabOverCallBack 1");

        WelrotroAssetBundleManager.LoadAssetBunld("PublicTexture");
        WelrotroAssetBundleManager.LoadAssetBunld("Blocks");

        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter StartPetPrefabOverCallBack 2");

        GetComponent<LoginBtnJudge>().TouristLoginCallBack();
    }
}
