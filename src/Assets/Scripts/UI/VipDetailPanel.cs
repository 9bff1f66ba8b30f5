/*
 * Pages through VIP levels, showing each level's rewards, its welfare texts and a button to claim
 * its reward. An EnergyPage pager drives the level: its UpdateCallBack and MoveToIndex turn page
 * index i into level i + 1 and call ResetData. VipDataList.ReceiveReward holds one state per
 * level; 1 makes the button claimable, and a successful claim sets 2. InitLayout must run before
 * paging, since it builds the icon strip and sets the page count.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro;
public class VipDetailPanel : MonoBehaviour
{
    public delegate void UpdateEvent();
    public UpdateEvent UpdateMonthlyUICallBack;

    UIGridPanel vipContent;
   
    public Button ReceiveButton;
    public Text ReceiveText;

    public Sprite GrayImg;
    public Material GrayMaterial;
    EnergyPage page;
    UIGridPanel weifareContent;
    UIGridPanel rewardContent;
    VipData curVipdata;

    void Awake()
    {
        weifareContent = transform.Find("WelfareContent").GetComponent<UIGridPanel>();
        rewardContent = transform.Find("RewardContent").GetComponent<UIGridPanel>();

        // Looked up by name in the whole scene, not under this panel.
        vipContent = GameObject.Find("VIPIconContent").GetComponent<UIGridPanel>();
        page = GetComponentInChildren<EnergyPage>();
        page.UpdateCallBack += UpdateCurDataIndexToLV;
    }

    public void InitLayout()
    {
        Transform t = null;
        vipContent.CleanElement(false);
        page.pageMax = 0;
        VipData vipdata = null;
        Image vipIcon = null;
        for (int i = 0; i < VipDataList.GetInstance().VipList.Count; i++)
        {
            vipdata = VipDataList.GetInstance().VipList[i];
            t = vipContent.AddElementWidth();
            vipIcon = t.GetComponentInChildren<Image>();
            vipIcon.sprite = WelrotroSprite.LoadSprite("Texture/Shop/VIP_level" + (i + 1));
            vipIcon.SetNativeSize();
            // Levels above the player's are greyed out: with CurLv 2, the icons for levels 1 and 2
            // stay plain and level 3 onward get GrayMaterial.
            if (i + 1 > VipDataList.GetInstance().CurLv)
            {
                vipIcon.material = GrayMaterial;
            }
            else {
                vipIcon.material = null;
            }
            // One page per VIP level, so pageMax ends equal to VipList.Count.
            page.pageMax++;
        }
    }

    void UpdateCurDataIndexToLV(int index)
    {
        UpdateCurDataByVIPLv(index + 1);
    }

    void UpdateCurDataByVIPLv(int lv)
    {
        ResetData(VipDataList.GetInstance().GetVipDataByLevel(lv));
    }

    public void ResetData(VipData data)
    {
        // A level outside VipDataList gives null and leaves the current display unchanged.
        if (data == null)
            return;
        curVipdata = data;
        rewardContent.CleanElement(false);
        weifareContent.CleanElement(false);
        Transform t = null;
        VipRewardElement element = null;
        for (int i = 0; i < data.RewardID.Length; i++)
        {
            t = rewardContent.AddElementWidth();
            element = t.GetComponent<VipRewardElement>();

            PropData propdata = PropDataList.GetInstance().GetPropdata(data.RewardID[i]);
            // RewardCount is read with RewardID's index, so it must be at least as long.
            element.InitElement(propdata.Item_IconFileName, data.RewardCount[i]);
        }

        Transform t2 = null;
        Text welfreText = null;
        for (int i = 0; i < data.Welfare.Length; i++)
        {
            t2 = weifareContent.AddElementHeight(true);
            welfreText = t2.GetComponent<Text>();
            welfreText.text = data.Welfare[i];
        }

        // For a reached level, state 1 gives a claimable button and any other state gives the
        // claimed look. A level not yet reached gets a disabled grey button.
        if (data.Lv <= VipDataList.GetInstance().CurLv)
        {
            if (VipDataList.GetInstance().ReceiveReward[data.Lv - 1] == 1)
            {
                ReceiveButtonNormal();
            }
            else
            {
                ReceiveButtonGray();
            }
        }
        else
        {
            ReceiveButtonDisable();
        }
    }

    public void LeftMove()
    {
        page.MoveToLast();
    }

    public void RightMove()
    {
        page.MoveToNext();
    }

    public void MoveToIndex(int index, bool immediately)
    {
        if (immediately)
        {
            RectTransform rect = vipContent.transform as RectTransform;
            // Jumps with no animation: with a pageWidth of 600 and index 2, the strip moves to x =
            // -1200, and nowIndex is set by hand to match.
            rect.anchoredPosition = new Vector3(-page.pageWidth * index, rect.anchoredPosition.y, 0);
            page.nowIndex = index;
        }
        else
        {
            page.MoveToIndex(index);
        }
        // Runs after either path, so the shown level matches index + 1.
        UpdateCurDataByVIPLv(index + 1);
    }

    public void ReceiveButtonNormal()
    {
        ReceiveButton.image.material = null;
        ReceiveButton.enabled = true;
        ReceiveButton.GetComponent<UIButtonAnimation>().enabled = true;
        // The normal and disabled states share this label and differ in material, interactivity,
        // text colour and shadow.
        ReceiveText.text = "领取";
        ReceiveText.color = new Color(121.0f / 255.0f, 29.0f / 255.0f, 0);
        ReceiveText.GetComponent<Shadow>().enabled = true;
    }

    public void ReceiveButtonDisable()
    {
        ReceiveButton.image.material = GrayMaterial;
        ReceiveButton.enabled = false;
        ReceiveButton.GetComponent<UIButtonAnimation>().enabled = false;
        ReceiveText.text = "领取";
        ReceiveText.color = new Color(93.0f / 255.0f, 93.0f / 255.0f, 93.0f / 255.0f);
        ReceiveText.GetComponent<Shadow>().enabled = false;
}

    public void ReceiveButtonGray()
    {
        ReceiveButton.image.material = null;
        ReceiveButton.enabled = false;
        ReceiveButton.image.sprite = GrayImg;
        ReceiveText.color = new Color(142.0f / 255.0f, 100.0f / 255.0f, 52.0f / 255.0f);
        ReceiveText.GetComponent<Shadow>().enabled = true;
        ReceiveText.text = "已领";
        ReceiveButton.GetComponent<UIButtonAnimation>().enabled = false;
    }

    public void ReceiveCallBack()
    {
        
        NetLoading.GetInstance().ShowLoading();
        // Sends the level of the page currently shown, which ResetData stored in curVipdata.
        LinesGameHttpByPhp.GetInstance().ReceiveVIPRewardByPHP(ReceiveSuccess, curVipdata.Lv);
    }

    void ReceiveSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        // On failure only the loading indicator is removed, and the button stays as it was.
        if (isSuccess)
        {
            // After the server confirms, rewards are added locally and the level is marked 2, so
            // reopening shows it as claimed.
            WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(curVipdata.RewardID, curVipdata.RewardCount);
            VipDataList.GetInstance().ReceiveReward[curVipdata.Lv - 1] = 2;
            ReceiveButtonGray();
        }
    }

    public void Close()
    {
        if (UpdateMonthlyUICallBack != null)
            UpdateMonthlyUICallBack();
        gameObject.SetActive(false);
    }
}
