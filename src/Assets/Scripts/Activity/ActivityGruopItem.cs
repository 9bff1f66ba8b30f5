/*
 * Base for the activity list entries: it holds the shared UI references, the red tag, the
 * once-per-day check and the selected or normal look. Subclasses override InitItemData and
 * PopActivityPanel. The day check stores its record under Name.text, so Name must be set first.
 */
using System;
using WelroTro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动
/// </summary>
public class ActivityGruopItem : MonoBehaviour
{
    public int Index { get; set; }
    public Sprite SelectedFile;//选中状态图片
    public Sprite NormalFile;//常规状态图片
    public Image BG;
    public Image Icon;
    public Button btn;
    public Text Name;
    public Outline outline;
    public Gradient gradient;
    public GameObject ReadTag;
    void Start()
    {

    }
    /// <summary>
    /// Status 1 shows ReadTag; 0, 2 or any other value hides it.
    /// </summary>
    public virtual void IsActivation(int status)
    {
        if (status == 1)
        {
            ReadTag.SetActive(true);
        }
        else
        {
            ReadTag.SetActive(false);
        }
    }
    /// <summary>
    /// 是否激活相对指示牌
    /// </summary>
    /// <returns></returns>
    public bool IsActivationByToday()
    {
        bool IsReceive = false;
        // Returns true unless the value saved under this name equals today's date as yyyyMMdd.
        // Both a missing value and another day's date give true.
        string TodayHuodong = WelrotroSave.GetString(Name.text);
        if (TodayHuodong == null || TodayHuodong != DateTime.Now.ToString("yyyyMMdd"))
        {
            IsReceive = true;
        }
        else
        {
            IsReceive = false;
        }
        return IsReceive;
    }
    public void SaveActivationByToday()
    {
        WelrotroSave.SetString(Name.text, DateTime.Now.ToString("yyyyMMdd"), true);
    }
    public virtual void InitItemData(ActivityData data)
    {

    }
    public virtual void PopActivityPanel(ActivityData data)
    {

    }
    public void NormalState()
    {
        BG.sprite = NormalFile;
        outline.enabled = true;
        gradient.enabled = false;
        btn.enabled = true;
    }
    public void SelectedState()
    {
        // A selected entry disables its button, so it ignores clicks until NormalState turns the
        // button back on.
        BG.sprite = SelectedFile;
        outline.enabled = false;
        gradient.enabled = true;
        btn.enabled = false;
    }
}
