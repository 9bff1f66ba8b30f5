/*
 * Drives a character level-up panel: Init fills the current and next level, attack, cost labels
 * and animations from a CharacterAllData, and the level-up button checks the connection, the max
 * level and the player's balances before posting a level-up request. When isEnoughNeedGoods finds
 * shortfalls it records purchase entries in the shared arrayList, and the button opens a
 * CharacterShop that holds a reference to this panel. Initdata, when called, then sends the player
 * to the gold screen, opens the diamond shop, or posts a purchase whose success callback posts the
 * level-up request. LevelUpCallBack deducts the costs locally, re-derives the data, re-runs Init
 * and always synchronises player info. Guide hooks exist only for the character whose id is 0.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.CharacterData;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using UnityEngine.UI;

public class CharacterDetailLevelUp : MonoBehaviour {

	/// <summary>
	/// Digit images for the current level: element 0 holds the single digit or the tens digit,
	/// element 1 the units digit, so the array needs at least two entries.
	/// </summary>
	public Image[] levelNum;

	public SkeletonAnimation titleAnim;
	public Text leftLevel;
	public Text rightLevel;
	
	public Text leftAttack;
	public Text rightAttack;

	public Text lingDangNum;
	public Text goldNum;
	public Text yingtaoNum;

	public SkeletonAnimation levleArrow;
	public SkeletonAnimation attackArrow;

	public SkeletonAnimation levelAnim;

	/// <summary>
	/// Set only by Init; every other method reads it, so Init must run before any button handler or
	/// callback.
	/// </summary>
	CharacterAllData showData;

	/// <summary>
	/// Two separator images placed between the cost frames; their visibility and position depend on
	/// how many frames setNeedGameObjects shows.
	/// </summary>
	public Image[] fengexian;
	

	public GameObject goldNeedFrame;
	public GameObject lingdangNeedFrame;
	public GameObject yingtaoFrame;

	public GameObject CharacterPrefabs;

	/// <summary>
	/// Purchase entries (BuyItemData) built by isEnoughNeedGoods and consumed by Initdata; an empty
	/// list after the check means the player has enough of everything.
	/// </summary>
	System.Collections.ArrayList arrayList = new System.Collections.ArrayList();

	/// <summary>
	/// Both shop fields are overwritten with shop entries 38 and 37 at the start of every
	/// isEnoughNeedGoods call, so values assigned in the inspector do not survive the first check.
	/// </summary>
	public ShopData ShopDataVirus;
	public ShopData ShopDataGerms;
		
	public SkeletonAnimation btnAnim;

	/// <summary>
	/// Toggled only when the character is at or above max level; Init does not switch them back for
	/// lower levels.
	/// </summary>
	public GameObject open;
	public GameObject notOpen;
	
	public UnityEngine.UI.Button btnLevelUp;
	public UnityEngine.UI.Button btnBack;
	
	void Start()
	{ 
		
		// Because showData is set only in Init, the guide targets are registered only if Init ran
		// before Unity called Start, and only for the character with id 0.
		if (showData != null && showData.id == 0)
		{
		// Keys 12 and 14 must match the ones OnDestroy removes, under the same id check.
		GuideViewManager.SetGuideObject (GuideSelectObject.GuideSelectObjectType.UIObject, btnLevelUp.gameObject, GuideDataManager.GuideType.MainGuide, 12);
		GuideViewManager.SetGuideObject (GuideSelectObject.GuideSelectObjectType.UIObject, btnBack.gameObject, GuideDataManager.GuideType.MainGuide, 14);
		}
		

	}

	public void Init(CharacterAllData data)
	{
		showData = data;

		leftLevel.text = data.playerCharacterData.level.ToString ();
		leftAttack.text = data.attack.ToString ();
		rightLevel.text = (data.playerCharacterData.level + 1).ToString ();
		// Trace: basicAttack 100, basicAttackAddPerLevel 5, level 3 gives 100 + 5 * 3 = 115 on the
		// right-hand attack label.
		int rightAttackVol = data.basicData.basicAttack + data.basicData.basicAttackAddPerLevel * data.playerCharacterData.level;
		rightAttack.text = rightAttackVol.ToString ();

		// Level 7 loads sprite "7" into element 0 at x 0 and hides element 1; level 23 loads "2"
		// into element 0 at x -10 and "3" into element 1.
		if (data.playerCharacterData.level < 10) {
			levelNum [0].transform.localPosition = new Vector3 (0.0f, 22.6f, 0f);
			levelNum [0].sprite = Resources.Load<Sprite> ("Texture/PetIcon/" + data.playerCharacterData.level);
			levelNum [0].SetNativeSize ();
			levelNum [1].gameObject.SetActive (false);
		} else {
			levelNum [0].gameObject.SetActive (true);
			levelNum [1].gameObject.SetActive (true);
			levelNum [0].transform.localPosition = new Vector3 (-10.0f, 22.6f, 0f);
			levelNum [0].sprite = Resources.Load<Sprite> ("Texture/PetIcon/" + data.playerCharacterData.level / 10);
			levelNum [0].SetNativeSize ();
			levelNum [1].sprite = Resources.Load<Sprite> ("Texture/PetIcon/" + data.playerCharacterData.level % 10);
			levelNum [1].SetNativeSize ();
		}
		// The flag picks the moving or the stopped variants of both animations and shows or hides
		// the arrows and button effect together.
		if (data.playerCharacterData.isCanLevelUp)
		{
			titleAnim.AnimationName = "levelup";
			levelAnim.AnimationName = "levelup_jiantou";
			levleArrow.gameObject.SetActive(true);
			attackArrow.gameObject.SetActive(true);
			btnAnim.gameObject.SetActive(true);
		}
		else
		{
			titleAnim.AnimationName = "levelup_stop";
			levelAnim.AnimationName = "levelup_jiantou_stop";
			levleArrow.gameObject.SetActive(false);
			attackArrow.gameObject.SetActive(false);
			btnAnim.gameObject.SetActive(false);
		}

		// At max level the next-level attack is masked; setNeedGameObjects applies the same level
		// test to mask the cost labels.
		if (data.playerCharacterData.level >= data.basicData.maxLevel) {
			notOpen.SetActive (true);
			open.SetActive (false);

			rightAttack.text = "? ? ?";
		}

		// The cost list comes from data.levelData, while the id picks which costType entries count
		// and which layout coordinates are used.
		setNeedGameObjects(data.levelData.goodsList, showData.basicData.levelDataListId);
	}	

	

	public void OnDestroy()
	{
		// Mirrors the condition in Start so only guide targets that were registered are removed.
		if (showData != null && showData.id == 0)
		{
		GuideViewManager.RemoveGuideObject (GuideDataManager.GuideType.MainGuide, 12);
		GuideViewManager.RemoveGuideObject (GuideDataManager.GuideType.MainGuide, 14);       
		}
	}

	void Update()
	{
	
	}

	public void OnClickLevelUp()
	{

		// With no connection a prompt is shown and nothing is sent.
		if(!LinesDefine.IsConnnet)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
			return;
		}

		// A null levelData is treated like max level, which also keeps the goods checks below from
		// reading a missing list.
		if (showData.playerCharacterData.level >= showData.basicData.maxLevel || showData.levelData == null) {
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("已升到最高等级啦！", "PlayerInfoUICanvas");
			return;
				}
       
		// Fills arrayList with purchase entries as a side effect; a false result with entries in
		// the list opens the shop prefab below.
		bool isEnoughHouse = isEnoughNeedGoods (showData.playerCharacterData);           
		if(!isEnoughHouse)
		{

			// The shop prefab gets this panel plus the level and list id, and is placed at the
			// origin of the object named LevelUpCanvas with unit scale.
			GameObject CharacterPrefab = Instantiate(CharacterPrefabs)as GameObject;
			CharacterShop CharacterData = CharacterPrefab.GetComponent<CharacterShop>();

			CharacterData.characterboard = this;
			CharacterData.StartShop(showData.playerCharacterData.level, showData.basicData.levelDataListId);
			GameObject gameObject = GameObject.Find("LevelUpCanvas");
			CharacterPrefab.transform.SetParent(gameObject.transform);
			CharacterPrefab.transform.localPosition = new Vector3(0,0,0);
			CharacterPrefab.transform.localScale = new Vector3(1,1,1);
			return;
		}

		PlayerData playerData = PlayerInfo.instance.playerData;
		  RQOrderLevelUp rQOrderLevelUp = new RQOrderLevelUp(showData.playerCharacterData.id);
      	// The reply arrives in LevelUpCallBack.
      	HttpManager.GetInstance().SendPost(rQOrderLevelUp,new RPOrderLevelUp(LevelUpCallBack));
	  	TalkDataManager.getInstance().EventWithLevelAndRole("OnClickLevelUp_"+showData.id,showData.playerCharacterData.level);
	}

	public void LevelUpCallBack(bool isSuc,object[] objs)
	{
		Debuger.Log("==========================="+isSuc);
		// Loading ends whether the request succeeded or not.
		NetLoading.GetInstance().EndLoading();
		if (isSuc)
		{
			PlayerData playerData = PlayerInfo.instance.playerData;
			IList<WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods> goodsList = showData.levelData.goodsList;

			// The show is started before the level is incremented below.
			SetLevelUpAnim();
            showData.playerCharacterData.level++;
			// Deducts the same costType-filtered entries that isEnoughNeedGoods and
			// setNeedGameObjects examine, so the local balances match the costs shown before the
			// click; entries of any other currency type are skipped by the switch.
			for (int i = 0; i < goodsList.Count; i++)
			{
				WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods goodsData = goodsList[i];
				if (showData.basicData.levelDataListId != goodsData.costType)
				{
					continue;
				}
				switch (goodsData.type)
				{
				case LinesDefine.CURRENCY_TYPE.GOLDS:
				playerData.playerGolds = playerData.playerGolds - goodsData.count;
				break;
				case LinesDefine.CURRENCY_TYPE.DIAMONDS:
				playerData.playerDiamonds = playerData.playerDiamonds - goodsData.count;
				break;
				case LinesDefine.CURRENCY_TYPE.GERMS:
				playerData.playerGerms = playerData.playerGerms - goodsData.count;
				break;
				case LinesDefine.CURRENCY_TYPE.VIRUS:
				playerData.playerVirus = playerData.playerVirus - goodsData.count;
				break;
				}
			}
			// Re-derives the character data after the level change so that Init below shows the
			// new level, attack and next costs.
			showData.initData(showData.playerCharacterData);
            
			Init(showData);

            if (CharacterDetailInfo.Instance!=null)
			{
				CharacterDetailInfo.Instance.InitData();
			}
			
             WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Pet_LevelUp");
		}else
		{
		   
		}

		// Runs on both success and failure.
		PlayerInfo.instance.Synchronous(null,false);
		
	}

	/// <summary>
	/// Instantiates the level-up show only when CharacterListPanel exists; it is reparented under
	/// MainMap_Change when that exists, then reset to zero position and rotation with unit scale.
	/// </summary>
	public void SetLevelUpAnim()
	{
		GameObject rewardAnim=null;
		
		if (CharacterListPanel.instance!=null)
		{
			rewardAnim = Instantiate<GameObject>(CharacterListPanel.instance.CharacterLevelUpShow)as GameObject;
		}
		if (rewardAnim == null)
		{
			return;
		}
		if (MainMap_Change.changeInstance!=null)
		{
			rewardAnim.transform.SetParent(MainMap_Change.changeInstance.gameObject.transform);
		}
		

		rewardAnim.transform.localScale = Vector3.one;
		rewardAnim.transform.localPosition = Vector3.zero;
		rewardAnim.transform.localEulerAngles = Vector3.zero;

		rewardAnim.GetComponent<CharacterLevelUpShow>().Init(showData);
}
	
	public void ClearList()
	{
		arrayList.Clear();
	}
	/// <summary>
	/// If any pending entry has shopID 1, which isEnoughNeedGoods adds only for a gold shortfall,
	/// the player is sent to the gold screen and the method returns before the list is cleared.
	/// Otherwise _number is compared with the diamond balance: too few opens the diamond shop,
	/// enough posts a purchase of every entry in arrayList.
	/// </summary>
	public void Initdata(int _number)
	{
		for (int i = 0; i < arrayList.Count; i++) {
			BuyItemData buyItemData = arrayList[i] as BuyItemData;
			if (buyItemData.shopID == 1) {
				MainMap_Change.changeInstance.bigmapminyesorno = false;
				Transform canvastransform = GameObject.Find("LevelUpCanvas").transform;
				GoToGold ();
				return;
			}
		}		
		if(_number>PlayerInfo.instance.playerData.playerDiamonds)//如果钻石不足
		{
			VipShopMain.OpenShopPanel ("LevelUpCanvas", WelroTro.Data.Shop.ShopType.Type_Diamond, new VipShopMain.CloseShopMainBack (DiamondCallBack));	
		}else
		{ 
			RQOrderBuyItem rQOrderBuyItem = new RQOrderBuyItem(arrayList);
			// On success CharBuyItemCallBack chains straight into the level-up request.
			HttpManager.GetInstance().SendPost(rQOrderBuyItem,new RPOrderBuyItem(CharBuyItemCallBack));
		}
		ClearList();
	}

	/// <summary>
	/// Calls ResetText on the detail and list panels when they and their
	/// UITextResetWithFontTextureChange components exist.
	/// </summary>
	public void DiamondCallBack()
	{
		if (CharacterDetailInfo.Instance != null) {
					UITextResetWithFontTextureChange UITextReset = CharacterDetailInfo.Instance.gameObject.GetComponent<UITextResetWithFontTextureChange> ();
					if (UITextReset != null) {
						UITextReset.ResetText ();
					}
				}
		if (CharacterListPanel.instance != null) {
					UITextResetWithFontTextureChange UITextReset = CharacterListPanel.instance.gameObject.GetComponent<UITextResetWithFontTextureChange> ();
					if (UITextReset != null) {
						UITextReset.ResetText ();
					}
				}
	}

	public void CharBuyItemCallBack(bool isSuc,object[] objs)
	{
		if (isSuc)
		{				
			// Same request as OnClickLevelUp, so a successful purchase goes on to LevelUpCallBack
			// without a second click.
			RQOrderLevelUp rQOrderLevelUp = new RQOrderLevelUp(showData.playerCharacterData.id);
      	HttpManager.GetInstance().SendPost(rQOrderLevelUp,new RPOrderLevelUp(LevelUpCallBack));
		}else
		{
		  	NetLoading.GetInstance().EndLoading();
		}

	}
	/// <summary>
	/// Closes the detail panel and the character list before switching the map to the gold view;
	/// MainMap_Change.changeInstance must exist here.
	/// </summary>
	public void GoToGold()
	{   
		CharacterDetailInfo characterDetial = CharacterDetailInfo.Instance;
		if (characterDetial != null) {
			GameObject.Destroy (characterDetial.gameObject);
		}
		if (CharacterListPanel.instance != null) {
			CharacterListPanel.instance.ClickCloseButton ();
		}
		MainMap_Change.changeInstance.GotoGold ();
	}

	/// <summary>
	/// After the text reset it refreshes the cost labels and colours from the current balances,
	/// then re-runs isEnoughNeedGoods so arrayList again holds the remaining shortfalls.
	/// </summary>
	public void GoToGoldCallBack()
	{
		if (CharacterDetailInfo.Instance != null) {
					UITextResetWithFontTextureChange UITextReset = CharacterDetailInfo.Instance.gameObject.GetComponent<UITextResetWithFontTextureChange> ();
					if (UITextReset != null) {
						UITextReset.ResetText ();
					}
				}
		if (CharacterListPanel.instance != null) {
					UITextResetWithFontTextureChange UITextReset = CharacterListPanel.instance.gameObject.GetComponent<UITextResetWithFontTextureChange> ();
					if (UITextReset != null) {
					UITextReset.ResetText ();
		}
		}

		setNeedGameObjects(showData.levelData.goodsList, showData.basicData.levelDataListId);
		
		ClearList();

		isEnoughNeedGoods(showData.playerCharacterData);
	}
	
	/// <summary>
	/// Both branches run the same checks against a different level table (list 1 or list 2); any
	/// other levelDataListId skips them and returns true with an empty list. A gold shortfall adds
	/// one entry and returns at once, a diamond shortfall returns false with nothing added, and
	/// virus or germs shortfalls add entries and keep scanning.
	/// </summary>
	public bool isEnoughNeedGoods(PlayerCharacterData characterData)
	{
		ClearList();

		ShopDataVirus = ShopDataList.GetInstance().GetShopdata(38);
		ShopDataGerms = ShopDataList.GetInstance().GetShopdata(37);
		
		if (showData.basicData.levelDataListId == 1)
		{
			CharacterLevelData levelData = CharacterLevelList.instance.getOneByLevel(characterData.level, true);
			if (levelData == null)
			{
				return false;
			}
			
			PlayerData playerData = PlayerInfo.instance.playerData;
			IList<WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods> goodsList = levelData.goodsList;

			for (int i = 0; i < goodsList.Count; i++)
			{
				WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods goodsData = goodsList[i];
				if (showData.basicData.levelDataListId != goodsData.costType)
				{
					continue;
				}
				switch (goodsData.type)
				{
				case LinesDefine.CURRENCY_TYPE.GOLDS:
					if (goodsData.count > playerData.playerGolds)
					{
						// Trace: a shortfall of 25000 gives 25000 / 10000f + 1 = 3.5, truncated to
						// 3; a shortfall of exactly 20000 also gives 3, because one is added
						// before truncation.
						int count = (int)((goodsData.count - playerData.playerGolds) / 10000f + 1);
						BuyItemData buyItemData = new BuyItemData(1, count);
						
						arrayList.Add(buyItemData);
						
						return false;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.DIAMONDS:
					if (goodsData.count > playerData.playerDiamonds)
					{
						
						return false;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.VIRUS:
					
					// With no shop entry 38 a virus shortfall adds nothing, so it does not make
					// the result false.
					if (goodsData.count > playerData.playerVirus&& ShopDataVirus!=null)
					{
						// Rounds up to whole packs: shortfall 25 with Item_PropCount 10 gives (25
						// + 9) / 10 = 3.
						int count= ((goodsData.count - playerData.playerVirus + ShopDataVirus.Item_PropCount - 1) / ShopDataVirus.Item_PropCount);
						BuyItemData buyItemData = new BuyItemData(38, count);
						arrayList.Add(buyItemData);
					}
					break;
				case LinesDefine.CURRENCY_TYPE.GERMS:
					if (goodsData.count > playerData.playerGerms)
					{
						int count=0;
						int num=goodsData.count - playerData.playerGerms;
						if (ShopDataGerms != null) {						
											 
					
                                                        // The same ceiling as for virus, written as a
                                                        // remainder test: 25 % 10 is 5, so 25 / 10 + 1 = 3
                                                        // packs; 20 gives exactly 2.
                                                        if(num%ShopDataGerms.Item_PropCount==0)
                                          {                             
						                                count = (num / ShopDataGerms.Item_PropCount);
					                               }else
					                                   {
					                                    count=(num / ShopDataGerms.Item_PropCount)+1;
					                                   }
						BuyItemData buyItemData = new BuyItemData(37, count);
						arrayList.Add(buyItemData);
				}
					}
					break;
				}
			}
		}else if (showData.basicData.levelDataListId == 2)
		{
			CharacterLevelData levelData = CharacterLevelList1.instance.getOneByLevel(characterData.level, true);
			if (levelData == null)
			{
				return false;
			}
			
			PlayerData playerData = PlayerInfo.instance.playerData;
			IList<WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods> goodsList = levelData.goodsList;
			
			for (int i = 0; i < goodsList.Count; i++)
			{
				WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods goodsData = goodsList[i];
				if (showData.basicData.levelDataListId != goodsData.costType)
				{
					continue;
				}
				switch (goodsData.type)
				{
				case LinesDefine.CURRENCY_TYPE.GOLDS:
					if (goodsData.count > playerData.playerGolds)
					{
						int count = (int)((goodsData.count - playerData.playerGolds) / 10000f + 1);
						BuyItemData buyItemData = new BuyItemData(1, count);
						
						arrayList.Add(buyItemData);
						
						return false;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.DIAMONDS:
					if (goodsData.count > playerData.playerDiamonds)
					{
						
						return false;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.VIRUS:
					
					if (goodsData.count > playerData.playerVirus&& ShopDataVirus!=null)
					{
						int count= ((goodsData.count - playerData.playerVirus + ShopDataVirus.Item_PropCount - 1) / ShopDataVirus.Item_PropCount);
						BuyItemData buyItemData = new BuyItemData(38, count);
						arrayList.Add(buyItemData);
					}
					break;
				case LinesDefine.CURRENCY_TYPE.GERMS:
					if (goodsData.count > playerData.playerGerms)
					{
						int count=0;
						int num=goodsData.count - playerData.playerGerms;
						if (ShopDataGerms != null) {						
											 
					
							if(num%ShopDataGerms.Item_PropCount==0)
							{                             
								count = (num / ShopDataGerms.Item_PropCount);
							}else
							{
								count=(num / ShopDataGerms.Item_PropCount)+1;
							}
							BuyItemData buyItemData = new BuyItemData(37, count);
							arrayList.Add(buyItemData);
						}
					}
					break;
				}
			}
		}
		// Reached only when no gold or diamond shortfall returned early; any virus or germs entry
		// still makes the result false.
		if (arrayList.Count != 0) {
			return false;
		}				
		return true;
	}

	/// <summary>
	/// Hides all three cost frames, then shows one frame per gold, germs or virus entry with the
	/// matching costType, writing the count in white, or in light red when the player has less.
	/// Frames keep goodsList order and are laid out for one, two or three items. The result is
	/// false only at max level or when germs are short.
	/// </summary>
	bool setNeedGameObjects(IList<WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods> goodsList, int id)
	{
		// At max level both separators are shown and all three labels are masked, and the method
		// returns before the frames are touched.
		if (showData.playerCharacterData.level >= showData.basicData.maxLevel) {
			fengexian [0].gameObject.SetActive (true);
			fengexian [1].gameObject.SetActive (true);

			goldNum.text = "? ? ?";
			goldNum.fontSize = 42;
			yingtaoNum.text = "? ? ?";
			yingtaoNum.fontSize = 42;
			lingDangNum.text = "? ? ?";
			lingDangNum.fontSize = 42;

			return false;
		}
		bool isEnoughShopData = true;
		if (id == 1)
		{
			PlayerData playerData = PlayerInfo.instance.playerData;
			goldNeedFrame.SetActive(false);
			lingdangNeedFrame.SetActive(false);
			yingtaoFrame.SetActive(false);
			
			IList<GameObject> needGameObjects = new List<GameObject>();
			
			for (int i = 0; i < goodsList.Count; i++)
			{
				WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods goodsData = goodsList[i];
				if (id != goodsData.costType)
				{
					continue;
				}

				GameObject gameObject = null;
				switch (goodsData.type)
				{
				case LinesDefine.CURRENCY_TYPE.GOLDS:
					gameObject = goldNeedFrame;
					goldNum.text = "" + goodsData.count;
					goldNum.color = Color.white;
					if (goodsData.count > playerData.playerGolds)
					{
						goldNum.color = new Color(1.0f, 0.39215687f, 0.39215687f, 1);
					}
					break;
				case LinesDefine.CURRENCY_TYPE.GERMS:
					gameObject = yingtaoFrame;
					yingtaoNum.text = "" + goodsData.count;
					yingtaoNum.color = Color.white;
					if (goodsData.count > playerData.playerGerms)
					{
						yingtaoNum.color = new Color(1.0f, 0.39215687f, 0.39215687f, 1);
					    isEnoughShopData = false;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.VIRUS:
					gameObject = lingdangNeedFrame;
					lingDangNum.text = "" + goodsData.count;
					lingDangNum.color = Color.white;
					if (goodsData.count > playerData.playerVirus)
					{						
						lingDangNum.color = new Color(1.0f, 0.39215687f, 0.39215687f, 1);
					}
					break;
				}
				
				// Entries of other types, such as diamonds, get no frame.
				if (gameObject == null)
				{
					continue;
				}
				needGameObjects.Add(gameObject);
				gameObject.SetActive(true);
			}
			
			// With no matching entries none of these layout blocks runs, and the separators keep
			// their earlier state.
			if (needGameObjects.Count == 1)
			{
				GameObject go1 = needGameObjects[0];
				go1.transform.localPosition = new Vector3(-12f, -390f, 0f);

				fengexian [0].gameObject.SetActive (false);
				fengexian [1].gameObject.SetActive (false);
			}
			if (needGameObjects.Count == 2)
			{
				GameObject go1 = needGameObjects[0];
				GameObject go2 = needGameObjects[1];

				go1.transform.localPosition =new Vector3(-216f, -390f, 0f);
				go2.transform.localPosition = new Vector3(216f, -390f, 0f);


				fengexian [0].transform.localPosition = new Vector3 (0, -391.5f, 0);
				fengexian [1].gameObject.SetActive (false);


			}
			if (needGameObjects.Count == 3)
			{
				GameObject go1 = needGameObjects[0];
				GameObject go2 = needGameObjects[1];
				GameObject go3 = needGameObjects[2];
				// With three frames the first listed item sits on the right and the last on the
				// left, with separators at x -137 and 137.
				go1.transform.localPosition = new Vector3(276f, -390f, 0f);
				go2.transform.localPosition = new Vector3(-14f, -390f, 0f);
				go3.transform.localPosition = new Vector3(-276f, -390f, 0f);


				fengexian [0].gameObject.SetActive (true);
				fengexian [0].transform.localPosition = new Vector3 (-137f, -391.5f, 0);
				fengexian [1].gameObject.SetActive (true);
				fengexian [1].transform.localPosition = new Vector3 (137f, -391.5f, 0);
			}
		}else if (id == 2)
		{			
			// The list 2 layout uses the same logic with slightly different coordinates: y -391.5,
			// and x 280, -20 and -280 for three frames.
			goldNeedFrame.SetActive(false);
			yingtaoFrame.SetActive(false);
			lingdangNeedFrame.SetActive(false);
                        PlayerData playerData = PlayerInfo.instance.playerData;
			
			IList<GameObject> needGameObjects = new List<GameObject>();
			
			for (int i = 0; i < goodsList.Count; i++)
			{
				WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods goodsData = goodsList[i];
				if (id != goodsData.costType)
				{
					continue;
				}
				
				GameObject gameObject = null;
				switch (goodsData.type)
				{
				case LinesDefine.CURRENCY_TYPE.GOLDS:
					gameObject = goldNeedFrame;
					goldNum.text = "" + goodsData.count;
					goldNum.color = Color.white;
					if (goodsData.count > playerData.playerGolds)
					{
						goldNum.color = new Color(1.0f, 0.39215687f, 0.39215687f, 1);
					}
					break;
				case LinesDefine.CURRENCY_TYPE.GERMS:
					gameObject = yingtaoFrame;
					yingtaoNum.text = "" + goodsData.count;
					yingtaoNum.color = Color.white;
					if (goodsData.count > playerData.playerGerms)
					{
						yingtaoNum.color = new Color(1.0f, 0.39215687f, 0.39215687f, 1);
						isEnoughShopData = false;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.VIRUS:
					gameObject = lingdangNeedFrame;
					lingDangNum.text = "" + goodsData.count;
					lingDangNum.color = Color.white;
					if (goodsData.count > playerData.playerVirus)
					{						
						lingDangNum.color = new Color(1.0f, 0.39215687f, 0.39215687f, 1);
					}
					break;
				}
				
				if (gameObject == null)
				{
					continue;
				}
				needGameObjects.Add(gameObject);
				gameObject.SetActive(true);
			}
			
			if (needGameObjects.Count == 1)
			{
				GameObject go1 = needGameObjects[0];
				go1.transform.localPosition = new Vector3(0f, -391.5f, 0f);
				
				fengexian [0].gameObject.SetActive (false);
				fengexian [1].gameObject.SetActive (false);
			}
			if (needGameObjects.Count == 2)
			{
				GameObject go1 = needGameObjects[0];
				GameObject go2 = needGameObjects[1];
				
				go1.transform.localPosition =new Vector3(-216f, -391.5f, 0f);
				go2.transform.localPosition = new Vector3(216f, -391.5f, 0f);
				
				
				fengexian [0].transform.localPosition = new Vector3 (0, -391.5f, 0);
				fengexian [1].gameObject.SetActive (false);
				
				
			}
			if (needGameObjects.Count == 3)
			{
				GameObject go1 = needGameObjects[0];
				GameObject go2 = needGameObjects[1];
				GameObject go3 = needGameObjects[2];
				go1.transform.localPosition = new Vector3(280f, -391.5f, 0f);
				go2.transform.localPosition = new Vector3(-20f, -391.5f, 0f);
				go3.transform.localPosition = new Vector3(-280f, -391.5f, 0f);
				
				
				fengexian [0].gameObject.SetActive (true);
				fengexian [0].transform.localPosition = new Vector3 (-137f, -391.5f, 0);
				fengexian [1].gameObject.SetActive (true);
				fengexian [1].transform.localPosition = new Vector3 (137f, -391.5f, 0);
			}
		}
		// Gold or virus shortfalls only recolour their labels; only a germs shortfall makes this
		// false.
		return isEnoughShopData;
	}
}
