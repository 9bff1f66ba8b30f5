/*
 * Shows a start-up ad panel that hides guide objects while it is open. On confirm, it destroys
 * itself, shows the guide objects again and releases the asset named from id.
 */
using System;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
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
