/*
 * One prop button in the battle HUD. InitWithPropID looks up the prop's definition and the
 * player's stock, loads normal and locked icons, and reads this prop's pre-battle count. It hides
 * the button behind a lock tip when the unlock level is above the highest open level. UpdateData
 * picks the count and sign to show, and UpdateState switches the button between locked, buy and
 * use modes, rebinding its click listener each time. A use click reports the prop, the shown count
 * and the sign through _UseItemInfoCallBack, a buy click goes through _BuyItemCallBack, and both
 * callbacks are assigned from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro;
using UnityEngine.Events;

public class UsePropButton : MonoBehaviour
{
    public int PropID;
	public Image PropIcon;
	public Text num;
	public Image BuyIcon;
	public Image LockIcon;    
    public Image ItemUse;
    public Image ItemTimeUse;
	public Button btn;
    /// <summary>
    /// Which stock the button currently shows; it is sent along with every use.
    /// </summary>
    private BattleItemSign ItemSign = BattleItemSign.BattleForever;

    public Image PropIconLock;
    public Text LockTip;
    
    public delegate void UseItemCallBack(UsePropButton btn, int skillID);
    public delegate void UseItemInfoCallBack(UsePropButton btn, int skillID, int num, BattleItemSign sign);
    public delegate void BuyItemCallBack(UsePropButton btn, int propID);
	public UseItemCallBack _UseItemCallBack;
    public UseItemInfoCallBack _UseItemInfoCallBack;
    public BuyItemCallBack _BuyItemCallBack;

    private PropData propdata;
    public PropCkData propckdata;

    /// <summary>
    /// Pre-battle count from BattlePreDataManager. When it is above zero it replaces the owned
    /// count for both display and state.
    /// </summary>
    public int beforeBattleItemNum = 0;

    /// <summary>
    /// One-shot callback that runs before the next use click and is then cleared.
    /// </summary>
    public System.Action guildCallFun;

    public bool hasSendItem = false;

	public void InitWithPropID(int propID_)
	{
		PropID = propID_;
		// A definition for propID_ must exist, because its icon file name is read right away.
		propdata = PropDataList.GetInstance().GetPropdata(PropID);
		propckdata = PropCkDataList.GetInstance().GetPropCkdata(PropID);
        PropIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + propdata.Item_IconFileName);
        PropIcon.SetNativeSize();

        PropIconLock.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + propdata.Item_IconFileName+"_lock");
        PropIconLock.SetNativeSize();

        btn = GetComponent<Button>();

        // Must run before UpdateData so the pre-battle count is known when the display is chosen.
        GetBeforeBattleItemCount();


        // With unlock level 12 and max open level 10, for example, the lock icon and a level tip
        // are shown, the count is hidden and this object is deactivated.
        if (propdata.Item_Unlock_Level > LevelRecordDataList.GetInstance().GetMaxOpenLevel())
        {
            PropIconLock.gameObject.SetActive(true);
            this.gameObject.gameObject.SetActive(false);
            num.gameObject.SetActive(false);

            LockTip.text = propdata.Item_Unlock_Level.ToString() + "关开启";
            LockTip.gameObject.SetActive(true);
        }
        else
        {
            PropIconLock.gameObject.SetActive(false);
            LockTip.gameObject.SetActive(false);
            this.gameObject.gameObject.SetActive(true);
        }

        UpdateData();

	}

	void Awake()
	{
    }



    public void GuildSendItem()
    {
        // Grants one free unit only when the player owns none, and hasSendItem records the grant.
        if (propckdata.BuyNumber == 0)
        {
            propckdata.BuyNumber = 1;
            hasSendItem = true;
            UpdateData();
        }       
    }

    public void UpdateData()
    {
        if (propckdata == null)
            return;

        // Starts from the owned count with no sign, and a pre-battle count then overrides it:
        // owning 2 with 1 pre-battle shows 1 with the use sign.
        int num = propckdata.BuyNumber;
        SetIconSign(BattleItemSign.BattleForever);

        if (CheckHasTimeBattleItem)
        {
            SetIconSign(BattleItemSign.BattleTime);
        }
        if (CheckHasBeforeBattleItem && beforeBattleItemNum>0)
        {
            num = beforeBattleItemNum;
            SetIconSign(BattleItemSign.BattleBefore);
        }

        

        this.num.text = num.ToString();

        UpdateState();
    }

    private void SetIconSign(BattleItemSign type)
    {
        // The before and time signs never show together, and forever hides both.
        switch(type)
        { 
            case BattleItemSign.BattleBefore:
                ItemTimeUse.gameObject.SetActive(false);
                ItemUse.gameObject.SetActive(true);
                ItemSign = BattleItemSign.BattleBefore;
                break;
            case BattleItemSign.BattleTime:
                ItemUse.gameObject.SetActive(false);
                ItemTimeUse.gameObject.SetActive(true);
                ItemSign = BattleItemSign.BattleTime;
                break;
            case BattleItemSign.BattleForever:
                ItemTimeUse.gameObject.SetActive(false);
                ItemUse.gameObject.SetActive(false);
                ItemSign = BattleItemSign.BattleForever;
                break;
        }
    }
    
    public bool CheckHasTimeBattleItem
    {
        get
        {
            // Always false, so UpdateData never picks the time sign.
            return false;
        }                
    }
    public bool CheckHasBeforeBattleItem
    {
        get
        {
            return beforeBattleItemNum > 0 ? true : false;
        }
    }
    public bool CheckUseBeforeBattleItem
    {
        get
        {
            // Gives the same result as CheckHasBeforeBattleItem.
            return CheckHasBeforeBattleItem && beforeBattleItemNum > 0;
        }
    }

    public void GetBeforeBattleItemCount()
    {
        // Takes the first entry that matches PropID. If none matches, beforeBattleItemNum keeps
        // its previous value, which is 0 on a fresh button.
        var battlePreList = BattlePreDataManager.Instance.GetBattlePreList();

        foreach (var data in battlePreList)
        {
            if (data != null && data.ItemId == PropID)
            {
                beforeBattleItemNum = data.Num;
                break;
            }
        }
    }

    /// <summary>
    /// Does not refresh the display, so call UpdateData afterwards to show the new count.
    /// </summary>
    public void MinusBeforeBattleItem()
    {
        if (CheckHasBeforeBattleItem && beforeBattleItemNum >0)
        {
            beforeBattleItemNum--;
        }
    }

    public void UpdateState()
    {
        // Owning 0 with 2 pre-battle gives use mode, while owning 0 with no pre-battle count gives
        // buy mode.
        if (propdata.Item_Unlock_Level <= LevelRecordDataList.GetInstance().GetMaxOpenLevel())
        {
            int num = propckdata.BuyNumber;
            if (CheckHasBeforeBattleItem)
                num = beforeBattleItemNum;
            if (num > 0)
                PropUseState();
            else
                PropBuyState();
        }
        else
        {
            PropLockState();
        }    
    }

    private void PropLockState()
    {
        LockIcon.gameObject.SetActive(true);
        BuyIcon.gameObject.SetActive(false);
        num.gameObject.SetActive(false);

        btn.interactable = false;
    }
    private void PropBuyState()
    {
        LockIcon.gameObject.SetActive(false);
        BuyIcon.gameObject.SetActive(true);
        num.gameObject.SetActive(false);

        btn.interactable = true;

        // Removing first keeps exactly one listener on the button as it moves between states.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            // A purchase is forwarded only when board events are enabled and no block guide is
            // running.
            if (BlockManager.GetBlockManager().EventEnable && !BlockManager.GetBlockManager().blockGuide.isGuide)
            {
                BuyItem(propdata.Item_ID);
            }
        });
    }

    void ClickButtonOnUseState()
    {
        // The guide callback fires once, before the use is forwarded.
        if (guildCallFun != null)
        {
            guildCallFun();
            guildCallFun = null;
        }
        UseItem(propdata.Item_ID);
    }

    private void PropUseState()
    {
        LockIcon.gameObject.SetActive(false);
        BuyIcon.gameObject.SetActive(false);
        num.gameObject.SetActive(true);
  
        btn.interactable = true;

        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            ClickButtonOnUseState();
        });
    }

    /// <summary>
    /// Uses the prop right after a purchase, subject to the same checks as a click.
    /// </summary>
    public void UseItemAfterBuy()
    {
        UseItem(propdata.Item_ID);
    }

    void UseItem(int skillID)
    {
        // && binds tighter than ||, so this proceeds when events are enabled with no block guide
        // running, or whenever a prop guide is active.
        if (BlockManager.GetBlockManager().EventEnable && !BlockManager.GetBlockManager().blockGuide.isGuide || GuideTriggerManager.instance.IsPropGuide())
        {
            if (_UseItemInfoCallBack != null)
            {
                // The count is read back from the label, so it is whichever owned or pre-battle
                // number UpdateData last showed.
                int num = int.Parse(this.num.text);
                _UseItemInfoCallBack.Invoke(this, skillID, num,ItemSign);
            }
        }
    }
    void BuyItem(int propID)
    {
        // With no callback assigned, the buy click has no effect.
        if (_BuyItemCallBack != null)
        {
            _BuyItemCallBack.Invoke(this, propID);
        }
    }

}
