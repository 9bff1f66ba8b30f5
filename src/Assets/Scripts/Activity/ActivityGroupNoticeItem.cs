/*
 * Shows the list entry for viewing notices and opens the notice panel when clicked. There is no
 * IsActivation override, so only the base red tag changes and the notice data is never written.
 * The panel comes from a fixed Resources path.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 查看公告
/// </summary>
public class ActivityGroupNoticeItem : ActivityGruopItem
{
    public ActivityNotice data;
    void Start()
    {

    }
    public override void InitItemData(ActivityData data)
    {
        this.data = (ActivityNotice)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelroTro.WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        // Goes to the base IsActivation: status 1 shows ReadTag and any other status hides it. No
        // daily check is made.
        IsActivation(this.data.Activity_Status);
        btn.onClick.AddListener(() => { PopActivityPanel(this.data); });
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadSpriteAndShow()
    {
        string Name = "activity/Activity";
        AssetResources.instance.LoadAssetBundleByName(Name);
        while (!AssetResources.instance.IsRequestDone(Name))
        {
            yield return 0;
        }
        if (Icon != null && data != null)
        {
            Icon.sprite = WelroTro.WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        }
    }

    public override void PopActivityPanel(ActivityData data)
    {
        // Requires "ActivityGridScroll" in the scene. The panel is parented next to it but keeps
        // its place as the last child.
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject go = Resources.Load("Prefabs/Activity/SmallPanel/ActivityNoticeSmallPanel") as GameObject;
        GameObject panelPrefab = Instantiate(go) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.parent);
        panelPrefab.transform.localScale = new Vector3(1, 1, 1);
        panelPrefab.transform.localPosition = go.transform.localPosition;
        ActivityNoticeSmallPanel activity = panelPrefab.GetComponent<ActivityNoticeSmallPanel>();
        // No red-tag callback is given and no date is saved, so opening a notice leaves the tag as
        // it was.
        activity.Init((ActivityNotice)data);
    }

}
