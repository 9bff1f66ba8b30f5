/*
 * Lists the visible prop-type shop entries in a grid three items wide and handles buying them.
 * Enabling the panel hides the grid, shows a loading indicator and requests the shop list, and the
 * reply rebuilds the grid from ShopDataList. Each item's button opens a BuyPanel. Confirming it
 * subscribes PropBuySuccessCallBack to the shared success event and sends the purchase. On
 * success, items with prop ID 14 or 15 fly from their grid icon to a board icon on the VipShopMain
 * given through SetVipShopMain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;
using WelroTro;
public class PropGridPanel : MonoBehaviour {
    public delegate void UpdateEvent();
    public UpdateEvent UpdatePropUICallBack;
    UIGridPanel ShopGrid;
    public BuyPanel BuyPanelPrefab;
	IList<ShopPropItem> shopPropItems;
	VipShopMain vipShopMain;	
	void Awake(){
        ShopGrid = GetComponentInChildren<UIGridPanel>();
    }
	
	public void SetVipShopMain(VipShopMain shopMain)
	{
		vipShopMain = shopMain;
	}
    void OnEnable()
    {
		LinesGameHttpByPhp.GetInstance().GetShopListByPHP(InitShopData);
        ShopGrid.gameObject.SetActive(false);
        NetLoading.GetInstance().ShowLoading();
    }

    /// <summary>
    /// Runs whatever isSuccess is, so a failed request still ends the loading indicator and builds
    /// the grid from whatever data ShopDataList already holds.
    /// </summary>
    void InitShopData(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        ShopGrid.gameObject.SetActive(true);
        ShowShopDataByVertical();
    }

    public void ShowShopDataByVertical()
    {
        List<ShopData> tempdata = ShopDataList.GetInstance().GetShopdataByType(ShopType.Type_Prop);
		tempdata.Sort(new ShopCompare());
        ShopData shopData;
        Transform t = null;
		shopPropItems = new List<ShopPropItem>();
        ShopGrid.CleanElement(true);
        // index cycles 1, 2, 3 and horizontal grows after every third shown item, so the first
        // four visible entries get (1,1), (2,1), (3,1) and (1,2). Entries whose Item_IsShow is not
        // 1 are skipped before counting, so they leave no gap.
        int index = 0;
        int horizontal = 1;
		for (int i = 0; i < tempdata.Count; i++)
		{
            shopData = tempdata[i];
		    if(shopData.Item_IsShow != 1){
				continue;
			}
            index++;
            t = ShopGrid.AddElementWidthAndHeight(index, horizontal);
            ShopPropItem item = t.GetComponent<ShopPropItem>();
            item.InitItemData(shopData);
			// The lambda captures this iteration's item, so each button opens the buy panel for
			// its own entry.
			item.btn.onClick.AddListener(() =>
			{
                this.PopBuyShopItemPanel(item.data);
            });
            if (index == 3)
			{
                index = 0;
                horizontal++;
            }
			shopPropItems.Add(item);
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
        Buy.BuyCallback = delegate(int a, float b)
        {
            // Subscribed only when a purchase is confirmed; PropBuySuccessCallBack and Close
            // remove it again.
            ShopDataList.GetInstance().successEventCallBack += PropBuySuccessCallBack;
            ShopDataList.GetInstance().BuyCallBack(data, Buy.BuyCount, Buy.BuyPrice, true);
        };  
    }
    //传出购买成功后的道具数据，使用道具数据设置最终目标位置
    public void PropBuySuccessCallBack(ShopData shopData)
    {
		Transform fromPos = null;
		Transform toPos = null;
        
		// Only prop IDs 14 and 15 animate, to board icons at index 2 and 3. Any other ID, or no
		// matching grid item, skips the animation but still unsubscribes below.
		if(shopData.Item_PropID == 14)
		{
			fromPos = GetShopPropItemIcon(shopData.Item_PropID);
			toPos = vipShopMain.playerInfoBoardIcons[2];
		}
		else if(shopData.Item_PropID == 15)
		{
			fromPos = GetShopPropItemIcon(shopData.Item_PropID);
			toPos = vipShopMain.playerInfoBoardIcons[3];
		}

		if(fromPos != null && toPos != null)
        {
           UIMoveItemManager.CreateItemMove(fromPos, toPos, transform.parent, shopData.Item_IconFileName, shopData.Item_PropCount);
        }
        ShopDataList.GetInstance().successEventCallBack -= PropBuySuccessCallBack;

    }
	
	//已购买道具购买成功后播放其动画
	Transform GetShopPropItemIcon(int itemPropID)
	{
		for(int i=0; i<shopPropItems.Count; i++)
		{
			if(shopPropItems[i].data.Item_PropID == itemPropID)
			{
				return shopPropItems[i].PropIcon.transform;
			}	
		}
		
		return null;
	}

    public void Close()
    {
        ShopDataList.GetInstance().successEventCallBack -= PropBuySuccessCallBack;
        if (UpdatePropUICallBack != null)
            UpdatePropUICallBack();
        gameObject.SetActive(false);
    }
}
