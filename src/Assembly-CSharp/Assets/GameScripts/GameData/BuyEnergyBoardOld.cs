/*
 * Runs an energy panel that also sells a full refill directly. Start shows the price of shop item
 * 7 with a diamond or gold icon and binds BuyEnergyItem children to ids 22 to 24; Update
 * recomputes the time to full energy every frame and changeNum redraws only when the second value
 * changes. BuyAll opens a BuyBattleItem dialog whose confirm callback checks the player's
 * currency, sends a buy request to the server, and on success charges locally and fills energy to
 * max. While energy is full, the Go On button replaces Buy All.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using LitJson;
using WelroTro.HttpCommand;

public class BuyEnergyBoardOld : MonoBehaviour
{
    //购买能量的Id
    int BuyAllId = 7;
    //购买体力Ids
    int[] BuyEneryIds = { 22, 23, 24 };
    private RectTransform rectTransform;
    public Text Info;
    public Text EnergyNum;
    public Text SpendNum;
    public Image SpendIcon;
    public BuyBattleItem BuyPrefab;
    public Button BtnGoOn;
    public Button BtnBuyAll;
    public GameObject Anim;
    private SkeletonAnimation spineAnim;
    public static BuyEnergyBoardOld instance;
    // 体力倒数时间
    string time;
    int lastTimeNum = -1;
    int AddEnergyType;
    // 游戏暂停时间
    float timeScal = 1f;
    void Awake()
    {
        // Saves the time scale and forces 1 so animations run during a pause; OnDestroy restores
        // it.
        timeScal = Time.timeScale;
        Time.timeScale = 1f;
        spineAnim = Anim.transform.GetComponent<SkeletonAnimation>();
        Anim.SetActive(false);
    }
    void Start()
    {
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
        instance = this;
        WelroTro.Data.Shop.ShopData shopData = WelroTro.Data.Shop.ShopDataList.GetInstance().GetShopdata(BuyAllId);

        // Only diamond prices get the diamond icon; every other spend type shows the gold icon.
        if (shopData.Item_SpendData.Types == SpendType.Type_Diamonds)
        {
            SpendIcon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/Shops_Icon_Diamonds1", null);
        }
        else
        {
            SpendIcon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/Shops_Icon_Gold1", null);
        }

        SpendNum.text = shopData.Item_SpendData.Value.ToString();

        UpdateAllEnery();
        InitItem();
        // This first countdown omits addLeftTime, so until the first Update it shows only the time
        // to the next point.
        changeNum(PlayerInfo.instance.GetNextGiveEnergyTime());
    }
    void changeNum(int timeNum)
    {
        if (timeNum == lastTimeNum)
        {
            return;
        }
        lastTimeNum = timeNum;

        TimeSpan st = new TimeSpan(0, 0, timeNum);

        time = st.Hours.ToString("d2") + ":" + st.Minutes.ToString("d2") + ":" + st.Seconds.ToString("d2");

        UpdateAllEnery();
    }

    void Update()
    {
        // Time to full energy: the next point's time plus flashRefillTimer for each further
        // missing point.
        changeNum(PlayerInfo.instance.GetNextGiveEnergyTime() + addLeftTime());
    }

    int addLeftTime()
    {
        // 如果当前体力不足上限
        if (PlayerInfo.instance.playerData.playerRemainEnergy < PlayerInfo.instance.playerData.playerMaxEnergy)
        {
            // With 2 of 5 energy, 5 - 2 - 1 = 2 points follow the next one.
            int leftNum = PlayerInfo.instance.playerData.playerMaxEnergy - PlayerInfo.instance.playerData.playerRemainEnergy - 1;
            return leftNum * PlayerInfo.instance.playerData.flashRefillTimer;
        }

        return 0;
    }
     

    void InitItem()
    {
        BuyEnergyItem[] buyItems = GetComponentsInChildren<BuyEnergyItem>();

        for (int i = 0; i < buyItems.Length; i++)
        {
            buyItems[i].Init(BuyEneryIds[i]);
        }
    }

    /// <summary>
    /// Below max, the countdown shows with Buy All; at max, a full message shifted 30 units left
    /// shows with Go On.
    /// </summary>
    public void UpdateAllEnery()
    {
        EnergyNum.text = PlayerInfo.instance.playerData.playerRemainEnergy + "/" + PlayerInfo.instance.playerData.playerMaxEnergy;

        if (PlayerInfo.instance.playerData.playerRemainEnergy < PlayerInfo.instance.playerData.playerMaxEnergy)
        {
            Info.text = "<color=#129900>" + time + "</color>后恢复到<color=#129900>" + PlayerInfo.instance.playerData.playerMaxEnergy + "</color>点体力";
            Info.transform.localPosition = new Vector3(0, 0, 0);
            BtnBuyAll.gameObject.SetActive(true);
            BtnGoOn.gameObject.SetActive(false);
        }
        else
        {
            Info.text = "<color=#ffffff>体力已满</color>";
            Info.transform.localPosition = new Vector3(-30, 0, 0);
            BtnBuyAll.gameObject.SetActive(false);
            BtnGoOn.gameObject.SetActive(true);
        }
    }

    public void BuyEnergy()
    {
        Close();
    }

    void SpineAnimFinish(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Only the "jiashuzi" event, compared case-insensitively, spawns the gain number.
        if (e.Data != null && e.Data.Name.ToLower().Equals("jiashuzi"))
        {
            SetEneryAnim(AddEnergyType);
        }
    }

    /// <summary>
    /// Loads the AddEneryAnim prefab from Resources on each call and spawns it under the panel;
    /// zero or negative amounts spawn nothing.
    /// </summary>
    public void SetEneryAnim(int num)
    {
        if(num <= 0)
        {
            return;
        }
      GameObject gameObj = Resources.Load("GameDialog/AddEneryAnim") as GameObject;

        GameObject tempObj = Instantiate(gameObj) as GameObject;

        tempObj.transform.SetParent(transform);
        tempObj.transform.localScale = Vector3.one;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localEulerAngles = Vector3.zero;

        AddEneryAnim addAnim = tempObj.GetComponent<AddEneryAnim>();
        addAnim.Init(num);
    }
    public void PlaySpineAnim(int type)
    {
        if (!Anim.activeSelf)
        {
            Anim.SetActive(true);
        }

        // Type 1, 2, 3 maps to gains of 1, 3, 5; other types keep the previous gain.
        switch (type)
        {
            case 1:
                AddEnergyType = 1;
                break;
            case 2:
                AddEnergyType = 3;
                break;
            case 3:
                AddEnergyType = 5;
                break;
        }

        spineAnim.Reset();


        string animName = "tilihuifu+" + type;
        spineAnim.AnimationName = animName;
        spineAnim.state.Event += SpineAnimFinish;
    }



    public void GoToGame()
    {
        Debuger.Log("===============GoToGame=================");
        Close();
    }

    public void BuyAll()
    {
        SetBuyEnery(BuyAllId);
    }
    /// <summary>
    /// Opens a purchase dialog under the panel; the callback ignores its arguments and reads the
    /// count and price the dialog holds when confirmed.
    /// </summary>
    public void SetBuyEnery(int shopId)
    {
        BuyBattleItem buy = Instantiate(BuyPrefab, transform.position, Quaternion.identity) as BuyBattleItem;

        buy.transform.SetParent(transform);
        buy.transform.localPosition = new Vector3(0, 0, 0);
        buy.transform.localScale = new Vector3(1, 1, 1);

        WelroTro.Data.Shop.ShopData _shopData = WelroTro.Data.Shop.ShopDataList.GetInstance().GetShopdata(shopId);

        buy.InitData(_shopData.Item_IconFileName, _shopData.Item_Type, _shopData.Item_SpendData.Types, _shopData.Item_SpendData.Value, _shopData.Item_Description, _shopData.Item_Name);

        buy.BuyCallback = (int a, float b) =>
        {
            BuyCallBack(_shopData, buy.BuyCount, buy.BuyPrice);
        };
    }

    /// <summary>
    /// Diamond and gold prices are checked against the balance; other spend types only show a
    /// third-party purchase prompt. With enough money the request goes out with the item id and
    /// count, and local changes happen only when the server reports true; false does nothing here.
    /// </summary>
    public void BuyCallBack(WelroTro.Data.Shop.ShopData data, int count, float price)
    {
        bool haveEnoughMoney = false;

        if (data.Item_SpendData.Types == SpendType.Type_Diamonds)
        {
            haveEnoughMoney = PlayerInfo.instance.playerData.CheckPlayerDiamonds(price);
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Gold)
        {
            haveEnoughMoney = PlayerInfo.instance.playerData.CheckPlayerGolds(price);
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买", transform.parent);
            return;
        }
        if (haveEnoughMoney)
        {
            LinesGameHttpByPhp.GetInstance().BuyShopByPHP((bool a) =>
            {
                if (a)
                {
                    BuyShopSuccess(data, count, price);
                }
            }, data.Item_Id, count);
        }
        else
        {
            BuyShopField(data);
        }
    }
    public void BuyShopSuccess(WelroTro.Data.Shop.ShopData data, int  buyCount, float price)
    {
        // The price is deducted in the item's currency before energy is granted.
        if (data.Item_SpendData.Types == SpendType.Type_Money)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买", transform.parent);
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Gold)
        {
            PlayerInfo.instance.playerData.addPlayerGolds(-(price));
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Diamonds)
        {
            PlayerInfo.instance.playerData.addPlayerDiamonds(-(price));
        }
        // Tops energy up to max: with max 5 and 2 left, power is 3, which is added and shown as
        // the gain.
        int power = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMaxEnergy - WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerRemainEnergy;

        SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买成功", transform.parent);
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerRemainEnergy(power,false);
        SetEneryAnim(power);
        UpdateAllEnery();
    }
    public void BuyShopField(WelroTro.Data.Shop.ShopData data)
    {
        // Any non-diamond type reaches the gold message, since BuyCallBack returns earlier for
        // other types.
        if (data.Item_SpendData.Types == SpendType.Type_Diamonds)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足", transform.parent);
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("金币不足", transform.parent);
        }
    }
    public void Cancle()
    {
        Close();
    }

    void Close()
    {
        // Only destroys the panel; cleanup runs in OnDestroy.
        Destroy(gameObject);
    }
    void OnDestroy()
    {
        // Calls PlayerInfo.Synchronous, clears the instance and restores the time scale saved in
        // Awake.
        PlayerInfo.instance.Synchronous(null, false);
        instance = null;
        Time.timeScale = timeScal;       
    }
}
