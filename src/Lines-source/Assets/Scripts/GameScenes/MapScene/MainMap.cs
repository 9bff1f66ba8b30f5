/*
 * Runs the map scene's debug and navigation buttons, most of which read a level number from the
 * input field, store it as the player's maxLevel and then load a scene. Start loads two asset
 * bundles only the first time any MainMap starts, and registers this instance with
 * GuideViewManager. OnDestroy clears that registration. The energy and diamond buttons send
 * requests through LinesGameHttp with a null first argument.
 */
using UnityEngine;
using WelroTro;
using UnityEngine.UI;
using WelroTro.HttpCommand;
using LitJson;
using Spine;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Customs;
public class MainMap : MonoBehaviour
{
    public UnityEngine.UI.InputField inputField;
    public Camera apple;
    NewCheckpointDialog checkPointDialogPrefabs;

    public PopUpDialog popUpDialog;

    public Transform buyTrans;

	public GameObject choooseCanves;
	private GameObject obj;
	public GameObject TestPrefabs;
    /// <summary>
    /// Static, so it stays true across scene reloads and the two bundle loads are not repeated.
    /// </summary>
    public static bool loadFirst = false;
	// Use this for initialization
	void Start ()
	{
        if (!loadFirst)
        {
            loadFirst = true;
            WelrotroAssetBundleManager.LoadAssetBunld("PublicTexture");
            WelrotroAssetBundleManager.LoadAssetBunld("Blocks");
        }
        if(GuideViewManager.instance!=null)
        {
            GuideViewManager.instance.mainMap = this;
        }

		   
	}
    public void CheckFunctionButtonEnable()
    {
   
    }
    void OnDestroy()
    {
        // The identity check keeps an older map being destroyed from clearing a newer map that has
        // already registered itself.
        if(GuideViewManager.instance!=null && GuideViewManager.instance.mainMap==this)
        {
            GuideViewManager.instance.mainMap = null;
        }
    }
    // Update is called once per frame
	void Update ()
	{
	}

	#region 跳转场景
	public void GotoLuck ()
	{
		// There is no catch here, so empty or non-numeric text throws and no scene loads. Only
		// levels 7 to MaxLevel pass.
		int index = int.Parse (inputField.text);
		if (index < 7 || index > LinesDefine.MaxLevel)
			return;
		PlayerInfo.instance.playerData.maxLevel = index;
		Application.LoadLevel ("LuckyDrawScence");

	}

	public void GotoBillingScene ()
	{
	}

	public void GotoPet ()
	{
		// Unparseable text is swallowed and PetBrowse still loads with maxLevel unchanged. An
		// out-of-range number returns from inside the try, so no scene loads.
		try
		{
			int index = int.Parse(inputField.text);
			if(index<1||index>LinesDefine.MaxLevel)
				return;
			PlayerInfo.instance.playerData.maxLevel =index;
		}
		catch{
		}
		Application.LoadLevel ("PetBrowse");
		
	}
    public void OpenLevelInfo(int index)
    {
        // Level 1 and the configured level go straight to a scene. Every other level gets the
        // checkpoint dialog.
        if (index == 1)
        {
            Application.LoadLevel("BattleScene");
            return;
        }
        if (index == WelrotroConfig.instance().getConfigValueInt("Level_backGround_loading_tip"))
        {
            Application.LoadLevel("BattleLoading");
            return;
        }
         GameObject checkPoint = Resources.Load("GameDialog/NewCheckpointDialogPrefabs") as GameObject;
        checkPointDialogPrefabs = checkPoint.GetComponent<NewCheckpointDialog>();
        NewCheckpointDialog tempChildDialog = Instantiate(checkPointDialogPrefabs) as NewCheckpointDialog;
        // Parenting keeps the world transform, so the next two lines reset the dialog to the
        // parent's origin at unit scale.
        tempChildDialog.transform.parent = transform;
        tempChildDialog.transform.localPosition = new Vector3(0, 0, 0);
        tempChildDialog.transform.localScale = new Vector3(1, 1, 1);       
    }
	public void GotoBattle ()
	{
		int index = int.Parse (inputField.text);
		if (index <1 || index > LinesDefine.MaxLevel)
			return;
		PlayerInfo.instance.playerData.maxLevel = index;
		// The level data is read before OpenLevelInfo, so it is ready when the dialog or scene
		// opens.
		CustomsDataList.GetInstance ().ReadLevelData (index);
        OpenLevelInfo(index);
	}
	#endregion

	#region 测试得关卡
	public void AddLevelIndex ()
	{
		// Text "5" becomes 6, which is written back. At MaxLevel the result falls out of range and
		// nothing changes.
		int index = int.Parse (inputField.text) + 1;
        if (index < 1 || index > LinesDefine.MaxLevel)
			return;
		inputField.text = "" + index;
		PlayerInfo.instance.playerData.maxLevel = index;
	}

	public void SubLevelIndex ()
	{
		// Text "1" gives 0, which is rejected, so the field stays at 1.
		int index = int.Parse (inputField.text) - 1;
        if (index < 1 || index > LinesDefine.MaxLevel)
			return;
		inputField.text = "" + index;
		PlayerInfo.instance.playerData.maxLevel = index;
	}
    public void BuyEnergy()
    {
        
        buyTrans.gameObject.SetActive(!buyTrans.gameObject.activeSelf);
    }
	#endregion

	public void GotoPlantScene ()
	{
		Application.LoadLevel ("PlantScene");
	}

    public void TestSNG()
    {
    	Application.LoadLevel ("TestSNGScene");
    }
    public void TestMainMap()
    {
        int index = int.Parse(inputField.text);
        if (index < 1 || index > LinesDefine.MaxLevel)
            return;
        PlayerInfo.instance.playerData.maxLevel = index;
        Application.LoadLevel("MapScene");
    }
    public void AddMaxEnergy()
    {
        // Below a max energy of 40 a purchase request is sent with 5 and 500. Otherwise a prompt
        // is shown instead.
        if (PlayerInfo.instance.playerData.playerMaxEnergy < 40)
        {
            LinesGameHttp.GetInstance().BuyMaxEnergy(null,PlayerInfo.instance.playerData.playerID, 5, 500);
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfo("体力上限", "PlayerInfoUICanvas");
        }
    }

    public void AddEnergy()
    {
        // The payload is "1," plus the missing energy. For example, max 30 with 12 remaining gives
        // "1,18".
        LinesGameHttp.GetInstance().VerificationBilling(null, PlayerInfo.instance.playerData.playerID, "1," + (PlayerInfo.instance.playerData.playerMaxEnergy - PlayerInfo.instance.playerData.playerRemainEnergy));
    }

    public void AddDiamond()
    {
        LinesGameHttp.GetInstance().VerificationBilling(null, PlayerInfo.instance.playerData.playerID, "0,5000");
    }

    public void TestResourceMiss()
    {
		if(TestPrefabs!=null)
		{
			// The spawned object is not kept or parented.
			GameObject parent = Instantiate(TestPrefabs) as GameObject;
		}
    }
   
}
