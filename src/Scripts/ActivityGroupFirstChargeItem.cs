/*
 * Shows the first-charge activity as an entry in the activity list and opens its panel on click.
 * InitItemData casts the generic ActivityData to ActivityFirstChargeData, fills the name and icon,
 * reloads the icon once the shared Activity bundle is ready, and sets the red-dot state. A click
 * loads the panel's prefab bundle and creates ActivityFirstChargeSmallPanel beside the list. It
 * links the panel's red-dot callback back to IsActivation and saves today's activation.
 */
using UnityEngine;
using System.Collections;
using WelroTro;

public class ActivityGroupFirstChargeItem : ActivityGruopItem {
	
	public ActivityFirstChargeData data;

    /// <summary>
    /// After the base class handles the status, 1 sets Activity_IsShowRed and any other value
    /// clears it.
    /// </summary>
    public override void IsActivation(int status)
    {
        base.IsActivation(status);
        if(status == 1)
        {
            data.Activity_IsShowRed = true;
        }
        else
        {
            data.Activity_IsShowRed = false;
        }
    }

    public override void InitItemData(ActivityData data)
    {
        // The cast throws if this entry receives any other ActivityData type.
        this.data = (ActivityFirstChargeData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow ());
        bool yes=IsActivationByToday();
        
		// The red dot is forced on when IsActivationByToday is true and Activity_IsFinish is not
		// 2; otherwise the stored Activity_Status decides.
		if (yes&&data.Activity_IsFinish!=2){
            IsActivation(1);
        }
        else
        {
            IsActivation(this.data.Activity_Status);
        }

        btn.onClick.AddListener(() =>
        {
            PopActivityPanel(this.data);
        });

    }

    IEnumerator LoadSpriteAndShow()
    {
        string _name = "activity/Activity";
        AssetResources.instance.LoadAssetBundleByName(_name);
        while (!AssetResources.instance.IsRequestDone(_name))
        {
            yield return 0;
        }
        if (Icon != null && data != null)
        {
            Icon.sprite = WelrotroSprite.LoadSprite(data.Activity_IconFileName, "Activity");
        }
    }

    public override void PopActivityPanel(ActivityData data)
    {
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSmallPanelPrefabAndShow());
    }

    IEnumerator LoadSmallPanelPrefabAndShow()
    {
        string _name = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.LoadAssetBundleByName(_name);
        AssetResources.instance.AddAssetName(_name);
        while (!AssetResources.instance.IsRequestDone(_name))
        {
            yield return 0;
        }

        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject go = (GameObject)AssetResources.instance.GetContentsByMainAssete<Object>(_name, string.Empty);
        GameObject panelPrefab = GameObject.Instantiate(go) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.parent);
        panelPrefab.transform.localScale = new Vector3(1, 1, 1);
        panelPrefab.transform.localPosition = go.transform.localPosition;
        // The panel is inserted at the scroll list's sibling index, so it sits just before the
        // list in the parent's child order.
        panelPrefab.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());
        ActivityFirstChargeSmallPanel activity = panelPrefab.GetComponent<ActivityFirstChargeSmallPanel>();
        activity.RedTagEventCallback = this.IsActivation;
        activity.Init(data);

        //点击后如果不是雪花状态，就直接变成灰色状态
        bool yes=IsActivationByToday();
		// After opening, a true IsActivationByToday and a status other than 1 set state 2.
		// SaveActivationByToday then runs in every case.
		if (yes&&data.Activity_Status!=1){
		     IsActivation(2);
		}
        SaveActivationByToday();
    }
}
