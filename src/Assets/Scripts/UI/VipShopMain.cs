/*
 * Hosts the shop's four panels (diamonds, props, VIP details and monthly details) and opens the
 * one matching curShopType in Start. Awake gives the prop and diamond panels a reference back, so
 * their purchase animations can target playerInfoBoardIcons. Each Open method hides effect and
 * shows a panel, and that panel's close callback shows effect again. Start pushes Close onto
 * KeyManager's escape stack. OnDestroy pops it, releases the shop prefab asset and fires
 * closeShopCallBack once.
 */
using UnityEngine;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;
public class VipShopMain : MonoBehaviour {
	
	public GameObject VipDetailPanel;
	
	public GameObject MonthlyDetailPanel;
	MonthlyContent monthlyContent;
	
	public GameObject ShopGridPanel;
	
	public GameObject PropGridPanel;
	
	public GameObject effect;
	
	public Transform[] playerInfoBoardIcons;
	
	public ShopType curShopType;
    public delegate void CloseShopMainBack();
    public CloseShopMainBack closeShopCallBack;
    /// <summary>
    /// Static entry point that forwards the parent name, shop type and close callback to
    /// MainMap_Change, which loads the shop asynchronously.
    /// </summary>
    public static void OpenShopPanel(string parentName, ShopType type, CloseShopMainBack closeCallBack = null, PropData.PropID curOpenPropID = PropData.PropID.ID_None)
    {
        //商城资源异步加载
        MainMap_Change.changeInstance.ShopPanelPrefabButtonOnClickCoroutine(parentName, type, closeCallBack);
    }
    private bool isImmediatelyClose;
	void Awake()
	{
        monthlyContent = GetComponentInChildren<MonthlyContent>();
		
		PropGridPanel.GetComponent<PropGridPanel>().SetVipShopMain(this);
		ShopGridPanel.GetComponent<ShopGridPanel>().SetVipShopMain(this);
	}
	
	void Start()
    {
		// Each of the four matched types sets isImmediatelyClose to true before opening; a type
		// outside these four opens no panel.
		if(curShopType == ShopType.Type_Diamond){
			isImmediatelyClose = true;
			OpenShopGridPanel();	
		}
		else if(curShopType == ShopType.Type_Prop){
			isImmediatelyClose = true;
			OpenPropGridPanel();	
		}
		else if(curShopType == ShopType.Type_Vip){
			isImmediatelyClose = true;
			OpenVipDetailPanel();	
		}
		else if(curShopType == ShopType.Type_Monthly){
			isImmediatelyClose = true;
			OpenMonthlyDetailPanel();	
		}
       
		KeyManager.GetInstance().PushEscapeDelegate(Close);
	}


	public void OpenVipDetailPanel()
	{
		effect.SetActive(false);
		VipDetailPanel.SetActive(true);
		VipDetailPanel.GetComponent<VipDetailPanel>().UpdateMonthlyUICallBack = VipContentUpdate;
		VipDetailPanel.GetComponent<VipDetailPanel>().InitLayout();
		int index = 0;
		// Opens on the first level whose reward state is 1. With states {2, 1, 0} that is index 1,
		// level 2; with no such level it stays at index 0.
		for (int i = 0; i < VipDataList.GetInstance().ReceiveReward.Length; i++)
		{
			if (VipDataList.GetInstance().ReceiveReward[i] == 1)
			{
				index = i;
				break;
			}
		}
		VipDetailPanel.GetComponent<VipDetailPanel>().MoveToIndex(index, true);
	}

	public void VipContentUpdate()
	{
		effect.SetActive(true);
	}
	
	public void OpenMonthlyDetailPanel()
	{
        // When offline, the monthly panel stays closed and a prompt shows instead.
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
            return;
        }
		effect.SetActive(false);
        MonthlyDetailPanel.SetActive(true);
        MonthlyDetailPanel.GetComponent<MonthlyDetailPanel>().UpdateMonthlyUICallBack = monthlyContentUpdate;
        MonthlyDetailPanel.GetComponent<MonthlyDetailPanel>().isImmediatelyClose = isImmediatelyClose;
        TalkDataManager.getInstance().EventWithLevel("ClickShopMonth");
	}

    public void monthlyContentUpdate()
	{
		effect.SetActive(true);
        monthlyContent.UpdateEvent();
	}

	public void OpenShopGridPanel()
	{
		effect.SetActive(false);
        ShopGridPanel.SetActive(true);
		ShopGridPanel.GetComponent<ShopGridPanel>().UpdateShopUICallBack = ShopContentUpdate;
		ShopGridPanel.GetComponent<ShopGridPanel>().isImmediatelyClose = isImmediatelyClose;
		TalkDataManager.getInstance().EventWithLevel("ClickShopDiamonds");
	}
	
	public void ShopContentUpdate(){
		effect.SetActive(true);
	}
	
	public void OpenPropGridPanel()
	{
		effect.SetActive(false);
        PropGridPanel.SetActive(true);
		PropGridPanel.GetComponent<PropGridPanel>().UpdatePropUICallBack = PropContentUpdate;
		TalkDataManager.getInstance().EventWithLevel("ClickShopProp");
	}

	public void PropContentUpdate(){
		effect.SetActive(true);
	}
	
	public void Close()
    {
        // Destroy takes effect at the end of the frame, so the analytics event below still runs.
        Destroy(gameObject);
		TalkDataManager.getInstance().EventWithLevel("ClickShopClose");
    }

    void OnDestroy() {
        //资源管理
        AssetResources.instance.RemoveUseAsseteName("common/VipShopPrefab");
        KeyManager.GetInstance().PopEscapeDelegate(Close);
        if (closeShopCallBack != null) {
            // Cleared after the call, so it runs at most once.
            closeShopCallBack();
            closeShopCallBack = null;
        }
    }
}
