/*
 * Fills and lays out a reward tooltip with up to four item slots, wp1 to wp4, each showing an icon
 * and an "x" count. SettingTips picks a layout from the reward ID of a SettingBiao, while
 * AchievementTips and ActiveTips fill only the first slot. Each icon is looked up through
 * SignPropBattleList by the reward ID and loaded from Resources under Prefabs/Sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settingtips : MonoBehaviour {

    public GameObject wp1;
    public GameObject wp2;
    public GameObject wp3;
    public GameObject wp4;
    public Text Shumu1;
    public Image tips1Wp1;
    public Text Shumu2;
    public Image tips1Wp2;
    public Text Shumu3;
    public Image tips1Wp3;
    public Text Shumu4;
    public Image tips1Wp4;
    public Image hesebg;
    public Button anniu;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// All filled slots show the same count, Exchangeparameter, and the same icon, because one
    /// lookup serves them all. Reward IDs other than 2, 3 and 4 fill only the first slot.
    /// </summary>
    public void SettingTips(SettingBiao setting)
    {
        SignPropbattle signPropbattleData = SignPropBattleList.GetInstance().GetSilp(setting.Exchangereward);
        // For ID 3 the slots are stacked at heights 58, -3 and -68. The background, the button and
        // the tooltip itself are moved, and the tooltip is resized to a 478 by 400 frame.
        if (setting.Exchangereward == 3)
        {
            wp2.SetActive(true);
            wp1.transform.localPosition = new Vector3(30, 58, 0);
            wp2.transform.localPosition = new Vector3(30, -3, 0);
            wp3.transform.localPosition = new Vector3(30, -68, 0);
            Shumu2.text = "x" + setting.Exchangeparameter;
            tips1Wp2.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + signPropbattleData.PropIcon);
            tips1Wp2.SetNativeSize();
            Shumu3.text = "x" + setting.Exchangeparameter;
            tips1Wp3.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + signPropbattleData.PropIcon);
            tips1Wp3.SetNativeSize();
            anniu.transform.localPosition = new Vector3(-5, -139, 0);
            hesebg.transform.localPosition = new Vector3(-3, 34, 0);
            RectTransform handUISbj = hesebg.GetComponent<RectTransform>();
            handUISbj.sizeDelta = new Vector2(408, 233);
            gameObject.transform.localPosition = new Vector3(0, 31, 0);
            RectTransform handUISbjs = gameObject.GetComponent<RectTransform>();
            handUISbjs.sizeDelta = new Vector2(478, 400);
        }

        // ID 4 repeats the ID 3 layout and also places wp4 at the same position as wp3.
        if (setting.Exchangereward == 4)
        {
            wp2.SetActive(true);
            wp1.transform.localPosition = new Vector3(30, 58, 0);
            wp2.transform.localPosition = new Vector3(30, -3, 0);
            wp3.transform.localPosition = new Vector3(30, -68, 0);
            wp4.transform.localPosition = new Vector3(30, -68, 0);
            Shumu2.text = "x" + setting.Exchangeparameter;
            tips1Wp2.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + signPropbattleData.PropIcon);
            tips1Wp2.SetNativeSize();
            Shumu3.text = "x" + setting.Exchangeparameter;
            tips1Wp3.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + signPropbattleData.PropIcon);
            tips1Wp3.SetNativeSize();
            anniu.transform.localPosition = new Vector3(-5, -139, 0);
            hesebg.transform.localPosition = new Vector3(-3, 34, 0);
            RectTransform handUISbj = hesebg.GetComponent<RectTransform>();
            handUISbj.sizeDelta = new Vector2(408, 233);
            gameObject.transform.localPosition = new Vector3(0, 31, 0);
            RectTransform handUISbjs = gameObject.GetComponent<RectTransform>();
            handUISbjs.sizeDelta = new Vector2(478, 400);
        }

        // ID 2 activates wp2 and wp3, moves the first two slots to heights 33 and -30, and fills
        // wp2. The frame is not resized in this case.
        if (setting.Exchangereward == 2)
        {
            wp2.SetActive(true);
            wp3.SetActive(true);
            wp1.transform.localPosition = new Vector3(30, 33, 0);
            wp2.transform.localPosition = new Vector3(30, -30, 0);
            Shumu2.text = "x" + setting.Exchangeparameter;
            tips1Wp2.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + signPropbattleData.PropIcon);
            tips1Wp2.SetNativeSize();
        }
        // The first slot is filled last, for every reward ID.
        Shumu1.text = "x" + setting.Exchangeparameter;
        tips1Wp1.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + signPropbattleData.PropIcon);
        tips1Wp1.SetNativeSize();
    }

    /// <summary>
    /// Uses the achievement's reward ID and amount to fill the first slot only.
    /// </summary>
    public void AchievementTips(AchievementBiao setting)
    {
        SignPropbattle signPropbattleData = SignPropBattleList.GetInstance().GetSilp(setting.achievementReward);

        Shumu1.text = "x" + setting.achievementParamenter;
        tips1Wp1.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + signPropbattleData.PropIcon);
        tips1Wp1.SetNativeSize();
    }
    public void TaskData(WelroTro.Data.TaskData taskdata)
    {
    }
    /// <summary>
    /// Works the same way as AchievementTips, using an ActiveData reward ID and amount.
    /// </summary>
    public void ActiveTips(ActiveData activedata)
    {
        SignPropbattle signPropbattleData = SignPropBattleList.GetInstance().GetSilp(activedata.ActiveReward);
        Shumu1.text = "x" + activedata.Activenumber;
        tips1Wp1.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + signPropbattleData.PropIcon);
        tips1Wp1.SetNativeSize();
    }

    public void Deleted()
    {
        Object.Destroy(this.gameObject);
    }
}
