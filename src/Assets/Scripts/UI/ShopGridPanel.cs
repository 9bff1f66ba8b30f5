/*
 * Lists the visible diamond-type shop entries vertically, and one tap buys one unit directly.
 * Enabling the panel subscribes ShopBuySuccessCallBack to ShopDataList's success event. Offline,
 * it builds the list at once from local data. Online, it chains two requests, the shop list and
 * then the buy record, before building. Each successful purchase plays a fly animation for prop ID
 * 12 and rebuilds the list. Close removes the subscription, notifies VipShopMain, and either
 * destroys the parent object or only hides this panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;
using WelroTro;
  
public class ShopGridPanel : MonoBehaviour
{
    public delegate void UpdateEvent();
    public UpdateEvent UpdateShopUICallBack;
    UIGridPanel ShopGrid;
    UnityEngine.UI.GridLayoutGroup Group;
    public BuyPanel BuyPanelPrefab;

	public bool isImmediatelyClose;
	
	IList<VipShopItem> shopPropItems;
	VipShopMain vipShopMain;
	
    void Awake()
    {
        ShopGrid = GetComponentInChildren<UIGridPanel>();
        Group = GetComponentInChildren<UnityEngine.UI.GridLayoutGroup>();
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowShopDiamonds, TalkDataManager.ShowShopDiamonds, 1);
    }
	
	public void SetVipShopMain(VipShopMain shopMain)
	{
		vipShopMain = shopMain;
	}
	
	void OnEnable()
    {
        ShopDataList.GetInstance().successEventCallBack += ShopBuySuccessCallBack;
        if (!LinesDefine.IsConnnet)
        {
            ShopGrid.gameObject.SetActive(true);
            ShowShopDataByVertical();
        }
        else
        {
            // Neither callback checks isSuccess, so a failed first request still leads to the
            // second, and the build then uses cached data.
            LinesGameHttpByPhp.GetInstance().GetShopListByPHP(GetBuyPropRecord);
            ShopGrid.gameObject.SetActive(false);
            NetLoading.GetInstance().ShowLoading();
        }
    }
    
    void GetBuyPropRecord(bool isSuccess)
    {
        LinesGameHttpByPhp.GetInstance().GetBuyPropRecordByPHP(InitShopData);
    }

    void InitShopData(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        ShopGrid.gameObject.SetActive(true);
        ShowShopDataByVertical();
    }
    public void ShopBuySuccessCallBack(ShopData shopData)
    {
		Transform fromPos = null;
		Transform toPos = null;
        // Matches grid items by Item_Id, the shop entry, rather than by prop ID; the target is the
        // board icon at index 1.
        if(shopData.Item_PropID == 12)
        {
			fromPos = GetShopPropItemIcon(shopData.Item_Id);
			toPos = vipShopMain.playerInfoBoardIcons[1];
        }
		
		if(fromPos != null && toPos != null)
        {
           UIMoveItemManager.CreateItemMove(fromPos, toPos, transform.parent, shopData.Item_IconFileName, shopData.Item_PropCount);
        }
		
        // Rebuilds so every item is redrawn from ShopDataList after the purchase.
        ShowShopDataByVertical();
    }
	
	//已购买道具购买成功后播放其动画
	Transform GetShopPropItemIcon(int itemID)
	{
		// shopPropItems is filled only by ShowShopDataByVertical, so the list must be built before
		// a success arrives; with no match this returns null and the animation is skipped.
		for(int i=0; i<shopPropItems.Count; i++)
		{
			if(shopPropItems[i].data.Item_Id == itemID)
			{
				return shopPropItems[i].icon.transform;
			}	
		}
		
		return null;
	}

    public void ShowShopDataByVertical()
    {
        List<ShopData> tempdata = ShopDataList.GetInstance().GetShopdataByType(ShopType.Type_Diamond);

		tempdata.Sort(new ShopCompare());

        ShopData shopData;
        Transform t = null;
		shopPropItems = new List<VipShopItem>();
        ShopGrid.CleanElement(true);
        for (int i = 0; i < tempdata.Count; i++)
        {
            shopData = tempdata[i];

            if(shopData.Item_IsShow != 1)
                continue;

            t = ShopGrid.AddElementHeight(true);
            VipShopItem item = t.GetComponent<VipShopItem>();
            item.InitItemData(shopData);
            item.btn.onClick.AddListener(() =>
            {
				// Buys one unit at the listed price with no confirmation panel.
				ShopDataList.GetInstance().BuyCallBack(item.data, 1, item.data.Item_SpendData.Value, true);			
				
			});
			shopPropItems.Add(item);
			
			// Only the first visible entry sets the top padding: 27 if it grants bonus diamonds, 0
			// otherwise. Later entries never change it.
			if(shopPropItems.Count == 1 )
			{
				if(shopData.ItemGiveDiamond > 0){
					Group.padding.top = 27;
				}
				else{
					Group.padding.top = 0;
				}	
			}
        }
    }

    public void PopBuyShopItemPanel(ShopData data)
    {
        BuyPanel Buy = Instantiate(BuyPanelPrefab) as BuyPanel;
        Buy.transform.SetParent(transform);
        Buy.transform.localScale = Vector3.one;
        Buy.transform.localPosition = Vector3.zero;
        Buy.InitData(data, data.Item_IconFileName,
                        data.Item_Type,
                        data.Item_SpendData.Types,
                        data.Item_SpendData.Value,
                        data.Item_Description,
                        data.Item_Name);
        // Uses the count and price held by the BuyPanel at confirm time; the success arrives
        // through the subscription made in OnEnable.
        Buy.BuyCallback = delegate(int a, float b)
        {
            ShopDataList.GetInstance().BuyCallBack(data, Buy.BuyCount, Buy.BuyPrice, true);
        };  
    }
	
	public void Close()
	{
		ShopDataList.GetInstance().successEventCallBack -= ShopBuySuccessCallBack;
        if (UpdateShopUICallBack != null)
            UpdateShopUICallBack();

		// isImmediatelyClose is set by VipShopMain; when true, the parent GameObject is destroyed
		// instead of this panel being hidden.
		if(isImmediatelyClose)
			Destroy(transform.parent.gameObject);
		else
			gameObject.SetActive(false);
	}
}
