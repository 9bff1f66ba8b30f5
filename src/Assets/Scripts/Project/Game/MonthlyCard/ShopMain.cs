/*
 * Runs the shop window. OpenShopPanel creates it from a prefab and sets the starting category, the
 * item to scroll to and the close callback before Start runs. Start caches the two grids and the
 * tab buttons, hides a map object named "DaDiTu 1", requests the shop list and wires the first
 * three tabs. When the list arrives, InitShopData builds the chosen category. Activity items go
 * into their own grid and open an ActivityShopPanel, while other items open a BuyPanel. Both
 * panels pass the purchase on to ShopDataList.BuyCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class ShopMain : MonoBehaviour {

    public GameObject draws;        //要滑动的对象
    public BuyPanel BuyPanelPrefab;  //购买面板
    private UIPage page;            //页码控件

    public GameObject ShopGridPanel;
    private UIGridPanel ShopGrid;   //列表容器     

    public GameObject ActivityGridPanel;
    private UIGridPanel ActivityGrid;

    private ShopTypeBtn[] TopBtns;

    /// <summary>
    /// Category shown first. OpenShopPanel overrides it, and InitShopData reads it once the shop
    /// list has loaded.
    /// </summary>
    private ShopType curShopType = ShopType.Type_Prop;

    /// <summary>
    /// Item to scroll into view on the first build; ID_None matches no item, so the list stays at
    /// the top.
    /// </summary>
    private PropData.PropID curOpenPropID = PropData.PropID.ID_None;

    private UIGridPanel curGrid;

    public delegate void CloseShopMainBack();
    public CloseShopMainBack closeShopCallBack;

    /// <summary>
    /// Map object hidden while the shop is open and re-enabled in BackMapsences.
    /// </summary>
    private GameObject acitveFalse;
    //打开商店面板
    public static void OpenShopPanel(ShopType type, CloseShopMainBack closeCallBack = null, PropData.PropID curOpenPropID = PropData.PropID.ID_None)
    {
        RectTransform parent = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();
        GameObject readyPrefab = Resources.Load("Prefabs/Shop/ShopPrefabVertical") as GameObject;
        GameObject item = Instantiate(readyPrefab) as GameObject;
        item.transform.SetParent(parent.transform);
        item.transform.localScale = new Vector3(1, 1, 1);
        item.transform.localPosition = Vector3.zero;
        RectTransform rectItem = item.transform as RectTransform;
        rectItem.sizeDelta = (item.transform as RectTransform).sizeDelta;
        // These fields are set right after Instantiate and before Start runs, so the first
        // InitShopData already sees them.
        item.GetComponent<ShopMain>().curShopType = type;
        item.GetComponent<ShopMain>().curOpenPropID = curOpenPropID;
        if (closeCallBack != null)
        {
            item.GetComponent<ShopMain>().closeShopCallBack = closeCallBack;
        }
    }

    // Use this for initialization
    void Start()
    {
        //获取组件信息
        page = this.GetComponentInChildren<UIPage>();
        ShopGrid = this.ShopGridPanel.GetComponentInChildren<UIGridPanel>();
        ShopGridPanel.SetActive(false);
        ActivityGrid = ActivityGridPanel.GetComponentInChildren<UIGridPanel>();
        ActivityGridPanel.SetActive(false);
        // The listeners below index the first three buttons directly, so the prefab must contain
        // at least three ShopTypeBtn children.
        TopBtns = this.GetComponentsInChildren<ShopTypeBtn>();
        acitveFalse = GameObject.Find("DaDiTu 1");
        if (acitveFalse != null)
        {
            acitveFalse.SetActive(false);
        }
        LinesGameHttpByPhp.GetInstance().GetShopListByPHP(InitShopData);    //初始化商店信息
        NetLoading.GetInstance().ShowLoading();
        Button btn = null;
        btn = TopBtns[0].GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            InitShopDataByType(TopBtns[0].Type);
        });
        btn = TopBtns[1].GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            InitShopDataByType(TopBtns[1].Type);
        });
        btn = TopBtns[2].GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            InitShopDataByType(TopBtns[2].Type);
        });
    }

    //返回主界面
    public void BackMapsences()
    {
        if (closeShopCallBack != null)
        {
            closeShopCallBack();                //执行商店关闭的回调事件
            // Cleared after invoking so the callback cannot run twice.
            closeShopCallBack = null;
        }
        if (acitveFalse != null)
        {
            acitveFalse.SetActive(true);
        }
        Destroy(this.gameObject);
    }

    //初始化商店信息
    public void InitShopData(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        // When the request fails, local shop data is loaded and ShopCheckEvent(-1) is called; when
        // it succeeds, player info is synchronized. In both cases the list for curShopType is
        // built.
        if (!isSuccess)
        {
            ShopDataList.GetInstance().InitLocalData();
            LinesGameHttpByPhp.GetInstance().ShopCheckEvent(-1);
        }
        else
        {
            PlayerInfo.instance.Synchronous(null, false);
        }
        InitShopDataByType(curShopType,isFristInit:true);
    }

    //根据类型初始化商店信息
    public void InitShopDataByType(ShopType type,bool isFristInit =false)
    {
        SelectTopButton(type);
        List<ShopData> Items = null;

        Items = ShopDataList.GetInstance().GetShopdataByType(type);
        if (type == ShopType.Type_Activity)
        {
            ShowActivityByVertical(Items);
            ActivityGridPanel.SetActive(true);
            ShopGridPanel.SetActive(false);
            curGrid = ActivityGrid;
        }
        else
        {
            ShowShopDataByVertical(Items);
            ActivityGridPanel.SetActive(false);
            ShopGridPanel.SetActive(true);
            curGrid = ShopGrid;
        }
        // The first build scrolls the grid to the item whose prop ID equals curOpenPropID, and
        // later tab switches keep their position.
        if (isFristInit)
        {
            float curShowIndex = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Item_PropID == (int)curOpenPropID)
                {
                    curShowIndex = i;
                    break;
                }
            }

            Transform TransTemp = curGrid.transform;
            // The offset is the index times the row pitch. For example, index 3 with a cell height
            // of 200 and spacing of 10 moves the grid up by 630. With no match the index stays 0
            // and nothing moves.
            float scroV = curShowIndex * (curGrid.GetComponent<GridLayoutGroup>().cellSize.y + curGrid.GetComponent<GridLayoutGroup>().spacing.y);
            TransTemp.localPosition = new Vector3(TransTemp.localPosition.x, TransTemp.localPosition.y + scroV, TransTemp.localPosition.z);
        }
        
        // Cleared only after both list builders and the scroll search have read the items.
        Items.Clear();
        Items = null;
    }

    //商店中不同商店的按钮
    public void SelectTopButton(ShopType type)
    {
        for (int i = 0; i < TopBtns.Length; i++)
        {
            if (TopBtns[i].Type == type)
            {
                TopBtns[i].SelectState();
            }
            else
            {
                TopBtns[i].NormalState();
            }
        }
    }

    //竖向列表显示商品
    public void ShowShopDataByVertical(List<ShopData> list)
    {
        ShopData data;
        Transform obj = null;
        // Existing entries are removed first, so switching tabs rebuilds the grid instead of
        // adding to it.
        ShopGrid.CleanElement(true);
        for (int i = 0; i < list.Count; i++)
        {
            data = list[i] as ShopData;
            obj = ShopGrid.AddElementHeight(true);
            // Declared inside the loop, so each button's lambda captures its own item and opens
            // that item's data.
            ShopItem item = obj.GetComponent<ShopItem>();
            item.InitItemData(data);
            item.btn.onClick.AddListener(() =>
            {
                PopBuyShopItemPanel(item.data);
            });
        }
    }

    //竖向列表显示活动类型商品
    public void ShowActivityByVertical(List<ShopData> list)
    {
        ActivityShopData data;
        Transform obj = null;
        ActivityGrid.CleanElement(true);
        for (int i = 0; i < list.Count; i++)
        {
            // The "as" cast gives null for any entry that is not an ActivityShopData.
            data = list[i] as ActivityShopData;
            obj = ActivityGrid.AddElementHeight(true);
            ActivityShopItem item = obj.GetComponent<ActivityShopItem>();
            item.InitItemData(data);
            item.btn.onClick.AddListener(() =>
            {
                PopActivityShopPanel(item.data);
            });
        }
    }

    //打开活动类型商品信息面板
    public void PopActivityShopPanel(ActivityShopData data)
    {
        RectTransform parent = GameObject.Find("CanvasMainMap").GetComponent<RectTransform>();
        GameObject readyPrefab = Resources.Load("Prefabs/ActivityShopPanel") as GameObject;
        GameObject item = Instantiate(readyPrefab) as GameObject;
        item.transform.SetParent(parent);
        item.transform.localScale = new Vector3(1, 1, 1);
        item.transform.localPosition = new Vector3(0, 0, 0);
        ActivityShopPanel Panel = item.GetComponent<ActivityShopPanel>();
        Panel.Init(data);
        Panel.ActivityCallback = PopActivityShopCallBack;
    }

    //点击购买之后的回调事件
    public void PopActivityShopCallBack(ActivityShopData data)
    {
        ShopDataList.GetInstance().BuyCallBack(data, 1, data.Item_SpendData.Value, isTips: true);
    }

    //横向列表显示商品
    public void ShowShopDataByHorizontal()
    {
        ShopData shopData;
        Transform obj = null;
        NewShopSlidingPanel panel = null;
        for (int i = 0; i < ShopDataList.GetInstance().Shoplist.Count; i++)
        {
            shopData = ShopDataList.GetInstance().Shoplist[i] as ShopData;
            if (obj == null)
            {
                obj = ShopGrid.AddElementWidth();
                panel = obj.GetComponent<NewShopSlidingPanel>();
                page.pageMax++;
            }
            // A new page starts when none exists yet or the current one is full. If CreateItem
            // adds one child per item, 14 items with ElementMax 6 fill 3 pages and pageMax grows
            // by 3.
            if (obj.childCount >= panel.ElementMax)
            {
                obj = ShopGrid.AddElementWidth();
                panel = obj.GetComponent<NewShopSlidingPanel>();
                page.pageMax++;
            }
            ShopItem item = panel.CreateItem(shopData);
            item.btn.onClick.AddListener(() =>
            {
                PopBuyShopItemPanel(item.data);
            });
        }
        page.SetPageText();
    }

    //打开购买面板
    public void PopBuyShopItemPanel(ShopData data)
    {
        BuyPanel Buy = Instantiate(BuyPanelPrefab) as BuyPanel;
        Buy.transform.SetParent(this.transform);
        Buy.transform.localScale = Vector3.one;
        Buy.transform.localPosition = Vector3.zero;
        Buy.InitData(data, data.Item_IconFileName, data.Item_Type, data.Item_SpendData.Types, data.Item_SpendData.Value, data.Item_Description, data.Item_Name);
        Buy.BuyCallback = ((a,b)=>
        {
            // BuyCount and BuyPrice are read from the panel when it invokes the callback, so the
            // values the player chose are used, and the lambda's own arguments are ignored.
            ShopDataList.GetInstance().BuyCallBack(data, Buy.BuyCount, Buy.BuyPrice, true);   //点击购买的回调事件
        });
    }

}
