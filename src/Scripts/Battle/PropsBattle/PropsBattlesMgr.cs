/*
 * Runs battle props in a normal level. Start fills the prop buttons from the level's battle item
 * list and hides this panel for every other level type. A button's info callback, SetPropsInfo,
 * checks PropBattleSkill, calls StartUseProp and opens PropsInfo. Confirming there returns through
 * UseProp, which deducts the item and runs HandleUseItem. Cancelling goes through UsePropOver,
 * which resets state and input. When a prop runs short, a buy popup is built, and its result flows
 * through BuyCallBack, a server purchase and BuyShopSuccess.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;



public class PropsBattlesMgr : MonoBehaviour {

    public BuyBattleItem BuyPrefab;

    /// <summary>
    /// After InitUsePropButton this is the same array as propButtons. BuyShopSuccess refreshes
    /// every button through it.
    /// </summary>
    private UsePropButton[] props;

    public BattleLogic battleLogic;
    public GameObject PropsInfoObj;

    /// <summary>
    /// These back itemUseState and itemType. UsePropOver puts them back to 0 and -1.
    /// </summary>
    public int _itemUseState = 0;
    public int _itemType = -1;

    public UsePropButton currentSelectItemButton;

    public UsePropButton[] propButtons;

    private PropBattleSkill propBattleSkill;

    private PropData nowUseProp = null;

    private int buyPropId;

    private UsePropButton buyPropButton;
    
    /// <summary>
    /// battleItem lists prop ids separated by '|', one per button in order. For "3|1", button 0
    /// gets prop 3, button 1 gets prop 1, and the parents of all later buttons are hidden. With no
    /// level data the list is empty, so every button is hidden.
    /// </summary>
    public void InitUsePropButton()
    {
        string[] propIds = new string[0];
        LevelScoreAndDropsData lvData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(battleLogic.currentLevelData.levelManager.levelID);
        if (lvData != null && lvData.battleItem != null)
        {
            propIds = lvData.battleItem.Split('|');
        }

        props = propButtons;


        for (int i = 0; i < propButtons.Length; i++)
        {
            if (i < propIds.Length)
            {
                propButtons[i].InitWithPropID(int.Parse(propIds[i]));
                propButtons[i]._BuyItemCallBack = new UsePropButton.BuyItemCallBack(PopBuyPropPanel);
                propButtons[i]._UseItemInfoCallBack = new UsePropButton.UseItemInfoCallBack(SetPropsInfo);
            }
            else
            {
                propButtons[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first button whose PropID matches, or null when none matches.
    /// </summary>
    public UsePropButton GetUsePropButton(int propID)
    {
        for (int i = 0; i < propButtons.Length; i++)
        {
            if (propButtons[i].PropID == propID)
            {
                return propButtons[i];
            }
        }
        return null;
    }

    void Awake()
    {
        // The skill helper is created in Awake, so it already exists, with its canvas lookup done,
        // when Start runs.
        propBattleSkill = new PropBattleSkill(this);
    }

    // Use this for initialization
    void Start () {

        InitUsePropButton();

        gameObject.SetActive(battleLogic.levelType == LevelScoreAndDropsData.LevelType.Type_NormalLevel);
        
    }

    public int itemUseState
    {
        get { return _itemUseState; }
        set { _itemUseState = value; }
        /*使用道具时的状态
         * 0为正常情况，
         * 1为使用道具状态，可以响应相应的事件还有使用道具的经验值
         * 2为使用完毕道具，可以响应道具事件，但是不记录经验值
         * */
    }

    public int itemType
    {
        get { return _itemType;}
        set { _itemType = value;}
        /*使用道具时的状态
        * 默认-1，不是道具，1为震锤，2为彩虹，3是刷新道具,4是使用角色技能,5为放大炮道具，6是椒盐道具,8是破盾道具
        * */
    }

	/// <summary>
    /// 使用道具 
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="propID"></param>
    public void UseProp(UsePropButton btn,int propID)
	{
        currentSelectItemButton = btn;
        PropData pd = PropDataList.GetInstance().GetPropdata(propID);
        //正在使用道具，再次点击道具，只能使用相同道具进行取消
        if (itemUseState == 1 && itemType != pd.Item_Skill_ID)
        {
            return;
        }
        // Block input stays off until UsePropOver turns it back on. The item is deducted before
        // its effect runs.
        BlockManager.GetBlockManager().PlayerEventEnable = false;
        UpadteItemData();
        HandleUseItem();
	}

    /// <summary>
    /// This is the cancel path handed to PropsInfo. itemType is cleared first, so SkillOverCheck
    /// sees -1, and a cancelled bomb does not call MinusDamageDouble.
    /// </summary>
    private void CancelUserProp()
    {
        itemType = -1;
        UsePropOver();
    }

    /// <summary>
    /// 打开道具详情 
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="propID"></param>
    /// <param name="num"></param>
    /// <param name="sign"></param>
    private void SetPropsInfo(UsePropButton btn,int propID, int num, BattleItemSign sign)
    {
        // An unknown prop stops here silently. A skill that cannot run now stops after
        // SkillEnable's prompt.
        PropData pd = PropDataList.GetInstance().GetPropdata(propID);
        if (pd == null)
        {
            return;
        }
        
        if (!propBattleSkill.SkillEnable(pd.Item_Skill_ID))
        {
            return;
        }

        TalkDataManager.getInstance().EventWithLevelAndRole("ClickBattleItem_" + pd.Item_ID);

        // This runs before the board opens, so itemUseState is already 1 when PropsInfo.Init picks
        // a block or blocks input.
        StartUseProp(pd);
        PropsInfoObj.SetActive(true);
        PropsInfo pf = PropsInfoObj.GetComponent<PropsInfo>();

        
        if (pf != null)
        {
            pf.SetPropBattleSkill(propBattleSkill);
            pf.Init(btn, propID, num, sign,false, UseProp, CancelUserProp);
        }

        TalkDataManager.getInstance().EventWithLevelAndRole("ClickBattleItem_" + propID);
    }


    /// <summary>
    /// 开始使用道具之前操作 
    /// </summary>
    /// <param name="propdata"></param>
    public void StartUseProp(PropData propdata)
    {
        // State 1 and the skill id mark the prop as in use. HandleUseItem and the prop data are
        // passed to CheckItemUsing.
        nowUseProp = propdata;
        itemUseState = 1;
        itemType = propdata.Item_Skill_ID;
        //是否需要遮罩判断，如果需要使用遮罩，对应的遮罩以及相同遮罩下的方快事件响应
        battleLogic.blockManager.CheckItemUsing(true, HandleUseItem,propdata);
    }

    public void HandCancelPropsInfo()
    {
        // Only an active selection (state 1) is cancelled. ClickCancel then calls CancelUserProp.
        if (itemUseState == 1)
        {
            PropsInfo pf = PropsInfoObj.GetComponent<PropsInfo>();
            pf.ClickCancel();
        }
    }

	/// <summary>
    /// 道具使用完，清空数据
    /// </summary>
	public void UsePropOver()
	{
        // SkillOverCheck must run before itemType is reset, because it reads the current type.
        propBattleSkill.SkillOverCheck(itemType);
        nowUseProp = null;
        itemUseState = 0;
        itemType = -1;
        BlockManager.GetBlockManager().PlayerEventEnable = true;
        BlockManager.GetBlockManager().DelegeFlagTOUseItemBlock();
        battleLogic.blockManager.CheckItemUsing(false, null, null);
        battleLogic.blockManager.itemFlag = false;
	}



    /// <summary>
    /// 更新数据 
    /// </summary>
    public void UpadteItemData()
    {
        // Pre-battle items are reduced on their button. Other items go through PropCkDataList, and
        // the use is logged and recorded with the battle. The button display is refreshed in both
        // cases.
        if (currentSelectItemButton != null && currentSelectItemButton.CheckUseBeforeBattleItem)
        {
            //减少消耗的战前道具
            currentSelectItemButton.MinusBeforeBattleItem();
        }
        else
        {
            bool isMinus = true;
            //快速游戏回来，战斗道具会重置
            if (currentSelectItemButton.hasSendItem)
            {
                isMinus = false;
                currentSelectItemButton.hasSendItem = false;
            }
            PropCkDataList.GetInstance().UseProp(currentSelectItemButton.PropID, isMinus);
            //战斗中道具只能使用一次
            TalkDataManager.getInstance().UseItem(currentSelectItemButton.PropID, 1, "战中使用", System.DateTime.Now.ToString());
            battleLogic.AddBattleUseItem(currentSelectItemButton.PropID);
        }
        currentSelectItemButton.UpdateData();
    }

    /// <summary>
    /// Hammer, rainbow and firecracker act on itemSelectBlock, while refresh, character skill and
    /// shield breaker take no target. Only type 6 calls UsePropOver here. Every call hides the info
    /// board.
    /// </summary>
    public void HandleUseItem()
    {
        //震锤
        if (itemType == 1)
        {
            battleLogic.blockManager.battleItem.ActiveCutItem(battleLogic.blockManager.itemSelectBlock, nowUseProp);
        }
        else if (itemType == 2)//彩虹球
        {
            battleLogic.blockManager.battleItem.ConvertToSevenColorBlock(battleLogic.blockManager.itemSelectBlock);
        }
        else if (itemType == 3)//刷新
        {
            battleLogic.blockManager.battleItem.UseRefreshBlocksItem();
        }
        else if (itemType == 4)//角色技能
        {
           
            battleLogic.blockManager.battleItem.UseRandomSkillItem();
        }
        else if (itemType == 5)//放大鞭炮
        {
            
            battleLogic.blockManager.battleItem.FireCrackerBlock(battleLogic.blockManager.itemSelectBlock, nowUseProp);
        }
        else if (itemType == 6)
        {
            //增三倍伤害       
            PropData pd = PropDataList.GetInstance().GetPropdata(currentSelectItemButton.PropID);
			// Applies the prop's Item_Skill_Value and ends the use at once, with no block to
			// select.
			battleLogic.blockManager.battleItem.PepperItem(pd.Item_Skill_Value);
            UsePropOver();
        }
        else if (itemType == 8)
        {
            //破盾
            battleLogic.blockManager.battleItem.ActiveCutItemForBrokeDefeneSkill();
        }
        HiddenUsePropBoard();
    }

    public void HiddenUsePropBoard()
    {
        PropsInfoObj.SetActive(false);
        battleLogic.blockManager.DelegeFlagTOUseItemBlock();
    }

    /// <summary>
    /// 弹出购买提示
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="propID"></param>
    private void PopBuyPropPanel(UsePropButton btn, int propID)
    {

        // No purchase popup opens while a prop is in use (state 1).
        if (itemUseState == 1) return;

        buyPropId = propID;
        buyPropButton = btn;
        BuyBattleItem buy = Instantiate(BuyPrefab, transform.position, Quaternion.identity) as BuyBattleItem;
        // The popup is parented two levels up and reset to local origin and unit scale. UI input
        // is then blocked until BuyCallBack turns it back on.
        buy.transform.SetParent(transform.parent.parent);
        buy.transform.localPosition = new Vector3(0, 0, 0);
        buy.transform.localScale = new Vector3(1, 1, 1);
        
        ShopData _shopData = ShopDataList.GetInstance().GetShopdataByTypeAndPropID(ShopType.Type_Prop, propID);
        
        buy.InitData(_shopData.Item_IconFileName, _shopData.Item_Type, _shopData.Item_SpendData.Types, _shopData.Item_SpendData.Value, _shopData.Item_Description, _shopData.Item_Name);
        // The callback ignores its two arguments and reads BuyCount and BuyPrice from the popup.
        buy.BuyCallback = (a, b) =>
            {
                BuyCallBack(_shopData, buy.BuyCount, buy.BuyPrice);
            };
        BlockManager.GetBlockManager().PlayerEventEnable_UI = false;
    }

    /// <summary>
    /// isSpend comes from the diamond or gold check against price. Any other spend type shows a
    /// prompt and returns. If isSpend is true, the purchase goes to the server and BuyShopSuccess
    /// runs only on a true result; otherwise BuyShopField reports the shortage.
    /// </summary>
    public void BuyCallBack(ShopData data, int count, float price)
    {
        BlockManager.GetBlockManager().PlayerEventEnable_UI = true;
        bool isSpend = false;
        if (data.Item_SpendData.Types == SpendType.Type_Diamond)
        {
            isSpend = PlayerInfo.instance.playerData.CheckPlayerDiamonds(price);
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Gold)
        {
            isSpend = PlayerInfo.instance.playerData.CheckPlayerGolds(price);
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买", transform.parent);
            return;
        }
        if (isSpend)
        {
            LinesGameHttpByPhp.GetInstance().BuyShopByPHP((a) =>
            {
                if (a)
                    BuyShopSuccess(data, count, price);
            }, data.Item_Id, count);
        }
        else
        {
            BuyShopField(data);
        }
    }

    public void BuyShopSuccess(ShopData data, int buyCount, float price)
    {
        //扣除相应数值的钻石,金币
        if (data.Item_SpendData.Types == SpendType.Type_Money)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买", transform.parent);
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Gold)
        {
            PlayerInfo.instance.playerData.addPlayerGolds(-price);
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Diamond)
        {
            PlayerInfo.instance.playerData.addPlayerDiamonds(-price);
        }
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买成功", transform.parent);

        // Only prop ids 1 to 9 get their stored count raised by buyCount.
        if (data.Item_PropID > 0 && data.Item_PropID < 10)
        {
            PropCkDataList.GetInstance().SetBuyNum(data.Item_PropID, buyCount);
        }

        // Every button is refreshed first, then UseItemAfterBuy is called on the button that
        // opened the popup.
        foreach (UsePropButton b in props)
        {
            b.UpdateData();
        }
        buyPropButton.UseItemAfterBuy();
        TalkDataManager.getInstance().BuyItem(data.Item_Id,buyCount,"战斗中购买", System.DateTime.Now.ToString());

    }

    public void BuyShopField(ShopData data)
    {
        // Any spend type other than diamond is reported as a gold shortage.
        if (data.Item_SpendData.Types == SpendType.Type_Diamond)
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足", transform.parent);
        else
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("金币不足", transform.parent);
    }

}
