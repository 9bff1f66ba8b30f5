/*
 * Represents the lucky cat entry in the activity list. InitItemData stores the
 * ActivityLuckCatData, shows its name and icon, and reloads the icon once the shared activity
 * asset bundle is ready. It also wires the button to PopActivityPanel, which shows a loading
 * indicator, waits for the activity's own bundle, then inserts the small panel beside the activity
 * grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActivityCatSmallItem : ActivityGruopItem
{
	public ActivityLuckCatData data;
	
	private void Start()
	{
	}

	public override void IsActivation(int status) {
		base.IsActivation(status);
		
		// data must already be set by InitItemData; only status 1 turns the red marker on.
		if(status == 1)
		{
			//表示活动开启
			data.Activity_IsShowRed = true;
		}
		else
		{
			//表示不开启活动无法显示
			data.Activity_IsShowRed = false;
		}
	}
	
	public override void InitItemData(ActivityData data)
	{
		// Any ActivityData that is not an ActivityLuckCatData makes this cast throw
		// InvalidCastException.
		this.data = (ActivityLuckCatData)data;
		Name.text = this.data.Activity_Name;

		Icon.sprite = WelroTro.WelrotroSprite.LoadSprite (this.data.Activity_IconFileName,"Activity");
		StartCoroutine( LoadSpriteAndShow());
		// Each call adds another listener, so the handler runs once per InitItemData call on this
		// item.
		btn.onClick.AddListener(()=>{
			PopActivityPanel(this.data);
		});
		
	}
	IEnumerator LoadSpriteAndShow()
	{
		string _name = "activity/Activity";
		AssetResources.instance.LoadAssetBundleByName(_name);
		// Polls the bundle request once per frame until it reports done.
		while (!AssetResources.instance.IsRequestDone(_name)) {
			
			yield return 0;
		}
		if(Icon != null && data != null)
		{
			Icon.sprite = WelroTro.WelrotroSprite.LoadSprite (data.Activity_IconFileName, "Activity");
		}
	}
	public override void PopActivityPanel(ActivityData data)
	{
		NetLoading.GetInstance ().ShowLoading ();
		StartCoroutine( LoadSmallPanelPrefabAndShow());
	}
	
	IEnumerator LoadSmallPanelPrefabAndShow()
	{
		// PopActivityPanel ignores its argument; the bundle name comes from the data field stored
		// by InitItemData.
		string _name = "activity/"+data.Activity_PrefabFilaName;

		AssetResources.instance.AddAssetName(_name);
		AssetResources.instance.LoadAssetBundleByName(_name);
		
		while (!AssetResources.instance.IsRequestDone(_name)) {
			yield return 0;
			
		}
		NetLoading.GetInstance ().EndLoading ();
		RectTransform promptTrans = GameObject.Find ("ActivityGridScroll").GetComponent<RectTransform>();
	
		GameObject go = Resources.Load ("ActivityLuckyCatSmallPanel") as GameObject;
		GameObject panelPrefab = Instantiate (go) as GameObject;
		panelPrefab.transform.SetParent (promptTrans.parent);
		panelPrefab.transform.localScale = new Vector3 (1, 1, 1);
		panelPrefab.transform.localPosition = go.transform.localPosition;
		// Moving the panel to the grid's sibling index pushes the grid one place later, so the
		// grid is drawn above the panel.
		panelPrefab.transform.SetSiblingIndex (promptTrans.GetSiblingIndex());
		ActivityCatSmallPanel activity = panelPrefab.GetComponent<ActivityCatSmallPanel>();
		
	}
}
