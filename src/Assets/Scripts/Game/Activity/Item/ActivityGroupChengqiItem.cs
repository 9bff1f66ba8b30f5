/*
 * Menu item for the activity backed by ActivityChengqiData. Its panel is loaded synchronously from
 * Resources rather than from an asset bundle, and opening it always turns the red dot off and
 * records today's visit. InitItemData may lower Activity_Status from 1 to 2 in the shared data. As
 * a result the dot stays on only for the first view of the day while the activity is unfinished.
 */
using UnityEngine;
using System.Collections;
using WelroTro.HttpCommand;
using WelroTro;

public class ActivityGroupChengqiItem : ActivityGruopItem {
    
    public ActivityChengqiData data;

    void Start() {

    }

    public override void IsActivation(int status) {
        base.IsActivation(status);
        if (status == 1) {
            data.Activity_IsShowRed = true;
        } else {
            data.Activity_IsShowRed = false;
        }
    }

    public override void InitItemData(ActivityData data) {
        this.data = (ActivityChengqiData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());

        //先获取本次活动数据，根据本次活动数据进而再判断红点的开关
        if (this.data.Activity_Status == 1) {

            bool isFirstShowActivation = IsActivationByToday();//是否为活动第一次打开
            if (isFirstShowActivation && data.Activity_IsFinish != 2) {
                this.data.Activity_Status = 1;
            } else {
                this.data.Activity_Status = 2;
            }
        }
        IsActivation(this.data.Activity_Status);

        btn.onClick.AddListener(delegate () {
            PopActivityPanel(this.data);
        });
    }

    IEnumerator LoadSpriteAndShow() {
        string _name = "activity/Activity";
        AssetResources.instance.LoadAssetBundleByName(_name);
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        if (Icon != null) {
            if (data != null) {
                Icon.sprite = WelrotroSprite.LoadSprite(data.Activity_IconFileName, "Activity");
            }
        }
    }

    public override void PopActivityPanel(ActivityData data) {

        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        // No loading indicator or red-dot callback is set here, unlike the bundle-loaded items.
        GameObject go = Resources.Load("Prefabs/Activity/SmallPanel/ActivityChengqiSmallPanel") as GameObject;
        GameObject panelPrefab = Instantiate(go) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.parent);
        panelPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
        panelPrefab.transform.localPosition = go.transform.localPosition;
        panelPrefab.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());
        ActivityChengqiSmallPanel activity = panelPrefab.GetComponent<ActivityChengqiSmallPanel>();
        activity.Init((ActivityChengqiData)data);

        const int activation = 2;//1：活动显示红点	2：活动不显示红点
        // The dot is cleared on every opening, whatever the activity's status.
        IsActivation(activation);

        SaveActivationByToday();

    }
}
