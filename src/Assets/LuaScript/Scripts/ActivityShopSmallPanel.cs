/*
 * Shows one activity shop entry. Init stores the ActivityShop record, can swap the button sprite,
 * passes the item name to TalkDataManager, turns on a badge object chosen by icon name and shows
 * the background. Clicking the button hands the record to ActivityCallback and logs a click event.
 * While the object exists it listens to the purchase-success event on ShopDataList. When that
 * event fires for this entry's own ShopData, it builds an award list and displays it. OnDestroy
 * unsubscribes and releases the asset name stored in _name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;

public class ActivityShopSmallPanel : MonoBehaviour
{
    private Image bg;
    public Button btn;
    private Text btnText;

    public ActivityShop data;
    public delegate void ActivityShopPanelCallBack(ActivityShop data);
    public ActivityShopPanelCallBack ActivityCallback;
    public GameObject Shop21;
    public GameObject Shop29;
    private string _name;


    void Awake()
    {
        // Takes the first Image found on this object or its children; Init later shows it as the
        // background.
        bg = GetComponentInChildren<Image>();
        btn.onClick.AddListener(BtnCallBack);
        bg.gameObject.SetActive(false);
        // Subscribing here and unsubscribing in OnDestroy keeps the singleton from calling
        // BuySuccess on a destroyed panel.
        ShopDataList.GetInstance().successEventCallBack += BuySuccess;
    }

    private void OnDestroy()
    {
        ShopDataList.GetInstance().successEventCallBack -= BuySuccess;
        AssetResources.instance.RemoveUseAsseteName(_name);
    }

    public void Init(ActivityShop data)
    {
        this.data = data;

        ///如果作弊版本并且在开角色全开时换成外置icon
        if (LinesDefine.IsCheatVersion && data.activityShopData.Item_Name == "角色全开")
        {
            btn.image.sprite = WelrotroSprite.LoadSprite("Texture/ActivityIcon/juesequankai_button", "Activity");
            btn.image.SetNativeSize();
        }

        TalkDataManager.getInstance().TalkData(data.activityShopData.Item_Name, TalkDataManager.ShowActivityPage, 1);
        // OnDestroy releases this asset name, so it is set here from the line file name.
        _name = "activity/" + data.activityShopData.Item_LineFileName;
        Initdiffent();
        bg.gameObject.SetActive(true);
    }

    IEnumerator LoadSpriteAndShow()
    {
        _name = "activity/" + data.activityShopData.Item_ImageFileName;
        AssetResources.instance.AddAssetName(_name);
        AssetResources.instance.LoadAssetBundleByName(_name);
        while (!AssetResources.instance.IsRequestDone(_name))
        {
            yield return 0;
        }
        if (bg != null)
        {
            bg.sprite = WelrotroSprite.LoadSprite(data.activityShopData.Item_ImageFileName, "ActivityBg");
            bg.gameObject.SetActive(true);
        }
        NetLoading.GetInstance().EndLoading();
        Initdiffent();

    }

    /// <summary>
    /// Only these two icon names turn on a badge object; any other icon leaves both badges as they
    /// were.
    /// </summary>
    public void Initdiffent()
    {
        if (data.activityShopData.Item_IconFileName == "chengzhanglibao_icon")
        {
            Shop21.SetActive(true);
        }
        else
            if (data.activityShopData.Item_IconFileName == "tehuidaoju_icon")
            {
                Shop29.SetActive(true);
            }
    }

    public void BtnCallBack()
    {
        if (ActivityCallback != null)
        {
            ActivityCallback(data);
        }
        TalkDataManager.getInstance().EventWithLevel("ClickActivityShopBuy" + data.activityShopData.Item_Name);
    }

    void BuySuccess(ShopData data)
    {
        // Every panel receives every success event. Reference equality with this entry's own
        // ShopData skips purchases made for other entries.
        if (this.data == null || !object.ReferenceEquals(data, this.data.activityShopData))
        {
            return;
        }
        //类型数组
        List<AwardData> list = new List<AwardData>();

        // Item_PropCount is read with the same index as Item_PropID, so it must be at least as
        // long. For example, IDs {5, 8} with counts {1, 3} give two awards: prop 5 ×1 and prop 8
        // ×3.
        for (int i = 0; i < this.data.activityShopData.Item_PropID.Length; i++)
        {
            AwardData tmp = new AwardData(this.data.activityShopData.Item_PropID[i], this.data.activityShopData.Item_PropCount[i]);
            list.Add(tmp);
        }

        AwardManager.GetInstance().ShowAward(list, GameObject.Find("PlayerInfoUICanvas").transform, 0);
    }
}
