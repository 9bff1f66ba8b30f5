/*
 * Runs the defeat screen's countdown and its offer to buy five more moves. Start shows countdown
 * sprite number 10 from Resources, and Update then steps down one sprite per second. Once number
 * passes below zero, Update calls ShowLosePreject from then on. Shopfive either opens the diamond
 * shop with FiveShop1 as its callback or sends the purchase request directly through
 * BuyPhPShopFive. The server reply goes to BuyShopFiveOnClickOver and a timeout goes to ShopFive1.
 * _yesorno pauses the countdown while a purchase is pending, and _ShopButton stops a second
 * request until a reply, timeout or Close sets it back to true.
 */
using UnityEngine;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using WelroTro;
using WelroTro.HttpCommand;
using LitJson;
using UnityEngine.UI;


public class Loststart : MonoBehaviour {
    public float time_time = 0.0f;
    public int number = 10;
    public Image image;
    public BattleFail battlefail;
    public bool _yesorno = false;
    public Image Shopimage;
    public Text cishu;
    public Sprite ShopImagesprite;
    public Sprite ShopImagesprite1;
    public bool _ShopButton = true;


	// Use this for initialization
	void Start () 
	{
        _yesorno = false;
        time_time = 0;
        // Shows sprite 10 at once and lowers number to 9, so the first tick in Update shows sprite
        // 9 one second later.
        image.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/" + number);
        image.SetNativeSize();
        number--;
        LinesDefine.GameState = 0;
  
        // Free picks the shop button sprite, and SetLostData records this defeat.
        Free();
        SetLostData();
	}
     public void SetLostData()
        {
        LevelData level = BlockManager.GetBlockManager().battleLogic.currentLevelData;
        LevelScoreAndDropsData levelData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(level.levelManager.levelID);
        bool _levelKey = PlayerPrefs.HasKey(LinesDefine.LevelRecordKey);
       // Counts every call, whether or not the PlayerPrefs record changes below.
       LinesDefine.lostCount++; 
        if (!_levelKey)
        {
          // The record only grows by a positive amount when it is first created. For example, a
          // coefficient of 4 and a base count of -1 give 4 * 2 = 8, which is stored. A product of
          // zero or less leaves the key absent.
          int LevelRecord = (int)(levelData.levelDifficulty_Lost_Coefficient*(1-levelData.levelDifficulty_Try_BaseCount));
            if (LevelRecord>0)          
            {
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, LevelRecord);
            }
        }
        else
        {
            int LevelRecord = (int)(levelData.levelDifficulty_Lost_Coefficient * (1 - levelData.levelDifficulty_Try_BaseCount));
            int LevelCouse = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
            // Adds this defeat's value to the stored total. For example, 8 added to a stored 3
            // writes 11. The value is only written when the sum is above zero, so a negative sum
            // leaves the old value in place.
            int HH = LevelRecord + LevelCouse;
            if (HH>0)
            {
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, HH);
            }

            
        }
    }
     public void Free()
     {
         // A free five-step count above zero shows the first sprite, and zero or less shows the
         // second.
         if (PlayerInfo.instance.playerData.fiveStepNum > 0)
         {
             Shopimage.sprite = ShopImagesprite;
         }
         else
         {
             Shopimage.sprite = ShopImagesprite1;
         }
     }
	// Update is called once per frame
	void Update () 
    {
        if (_yesorno)
        {
            // A pending purchase freezes both the countdown and the hand-off to the lose screen.
            return;
        }
	    if (number > -1)
	    {
	        time_time += Time.deltaTime;
	        // Sprites 10 down to 0 each stay about one second, so the lose screen follows roughly
	        // eleven seconds after Start.
	        if (time_time > 1.0f)
	        {
	            time_time = 0;
	            image.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/" + number);
	            image.transform.localPosition = new Vector3(200, 20, 0);
	            image.SetNativeSize();
	            number--;
	        }
	    }
        else
        {
            BlockManager.GetBlockManager().battleLogic.ShowLosePreject();
        }
	}

    public void ClickShowFailUI()
    {
        BlockManager.GetBlockManager().battleLogic.ShowLosePreject();
    }
    public void Shopfive()
    {
            if (LinesDefine.IsConnnet)
            {
                // Pauses the countdown before any shop panel or request can take time.
                _yesorno = true;
                if (PlayerInfo.instance.playerData.fiveStepNum > 0)
                {
                    // One free count is spent here, before any purchase has been confirmed.
                    PlayerInfo.instance.playerData.fiveStepNum--;
                    VipShopMain.OpenShopPanel("PlayerInfoUICanvas", ShopType.Type_Diamond, FiveShop1, WelroTro.Data.PlayerData.PropData.PropID.ID_None);
                }
                else
                {
                    // 20 diamonds is the price that BuyShopFiveOnClickOver later deducts.
                    if (PlayerInfo.instance.playerData.playerDiamonds < 20)
                    {
                        VipShopMain.OpenShopPanel("PlayerInfoUICanvas", ShopType.Type_Diamond, FiveShop1, WelroTro.Data.PlayerData.PropData.PropID.ID_None);
                        return;
                    }
                    else
                    {
                        BuyPhPShopFive(ADDDDD);
                    }

                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("网络连接接失败,请检查", "PlayerInfoUICanvas");
                // With no connection, both flags go back to their idle values so the countdown
                // resumes and the button can be used again.
                _ShopButton = true;
                _yesorno = false;
               
            }
           
       
    }
    public void FiveShop1()
    {
        // Runs as the shop panel's callback. It resumes the countdown and only sends the request
        // if the player now has at least 20 diamonds.
        _yesorno = false;
        if (PlayerInfo.instance.playerData.playerDiamonds < 20)
        {
            return;
        }
        BuyPhPShopFive(ADDDDD);
         _ShopButton = true;
         
    }
    /// <summary>
    /// Passed as the game callback to the request. It does nothing.
    /// </summary>
    public void ADDDDD(bool fa)
    {
    }
    public void ShopFiveOk()
    {
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_BuyFive_Yes");
        // Sets the countdown back to its starting sprite, so the screen starts from 10 if it is
        // shown again.
        number = 10;
        image.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/" + number);
        image.transform.localPosition = new Vector3(200, 20, 0);
        image.SetNativeSize();
        ShopFive();
        Close();
        _yesorno = false;
        NetLoading.GetInstance().EndLoading();
    }
    void ShopFive()
    {
        BlockManager.GetBlockManager().PlayerEventEnable = true;
        BlockManager.GetBlockManager().battleLogic.blockManager.PlayerEventEnable_UI = true;
        // Continues the battle with exactly five moves and the round index set back to 1.
        BlockManager.GetBlockManager().battleLogic.levelMoves = 5;
        BlockManager.GetBlockManager().battleLogic.blockManager.roundIndex = 1;
        BlockManager.GetBlockManager().battleLogic.ResetLeaveStepText();
        BlockManager.GetBlockManager().battleLogic.AddBusStepNumber();
        
    }
    public  void BuyPhPShopFive(CommandDelegateGameCallBack gameEventCallBack)
    {
        if (LinesDefine.IsConnnet)
        {
            if (_ShopButton)
            {
                // Clears the flag before the request is sent, so repeated clicks send only one
                // request.
                _ShopButton = false;
                NetLoading.GetInstance().ShowLoading();
                HttpFormData fd = new HttpFormData();
                fd.AddField("playerID", PlayerInfo.instance.playerData.playerID);

                HttpCommandByPhp c = new HttpCommandByPhp();
                // Posts playerID to the five-step endpoint. The result goes to
                // BuyShopFiveOnClickOver and the timeout handling goes to ShopFive1.
                c.HttpCommandByPHP(BuyShopFiveOnClickOver, gameEventCallBack, "PlayerAction/fiveStep/", fd, null, ShopFive1);
            }
            else
            {
                
                return;
                
            }
        }
       
    }
    public void ShopFive1(string fivestring)
    {
        // Only the "timeout" string is handled here, and it gets the same recovery as a failed
        // request.
        if (fivestring == "timeout")
        {
            NetLoading.GetInstance().EndLoading();
            _yesorno = false;
            _ShopButton = true;
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("网络连接失败,请检查", "PlayerInfoUICanvas");
        }
        else
        {
            return;
        }
    }
    public void BuyShopFiveOnClickOver(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData jd = JsonMapper.ToObject(result);
            int status = (int)jd["status"];
            // On status 1 the moves are granted and the diamonds are then deducted locally. Any
            // other status ends the battle with the lose screen.
            if (status == 1)
            {
                ShopFiveOk();
                PlayerInfo.instance.playerData.addPlayerDiamonds(-20);
            }
            else
            {
                BlockManager.GetBlockManager().battleLogic.ShowLosePreject();
            }
        }
        else
        {
            NetLoading.GetInstance().EndLoading();
            _yesorno = false;
            _ShopButton = true;
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("网络连接失败,请检查", "PlayerInfoUICanvas");
		
        }
    }
    public void Close()
    {
        // Sets the guard back so that a later showing of this panel can send a new request.
        _ShopButton = true;
        gameObject.SetActive(false);
    }
}
