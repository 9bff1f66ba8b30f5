using System;
using WelroTro.Data.CharactorPlayerData;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using WelroTro.Data.PlayerData.NetWork;
using WelroTro.Data.PlayerData.TalkManager;
using UnityEngine;
using UnityEngine.UI;

public class GameStartADBoard : NewFunctionPanel
{
	public void InitWithID(int id_)
	{
		this.id = id_;
	}

	private void Start()
	{
		GuideViewManager.instance.HiddenForStoryGuide();
	}

	public override void ClickSure()
	{
		base.ClickSure();
		UnityEngine.Object.Destroy(base.gameObject);
		GuideViewManager.instance.ShowHiddenObjectForStoryGuide();
		AssetResources.instance.RemoveUseAsseteName("common/GameStartAD" + this.id.ToString());
	}

	private int id = -1;
}
