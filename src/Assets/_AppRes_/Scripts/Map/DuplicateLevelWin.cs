/*
 * Runs the win screen for a copy level. Awake stops the music and resets the game state. Start
 * registers DestoryThis for escape, records the pass, picks a layout by level id (1010, 1005 or
 * any other), fills the rewards, starts a sync whose callback feeds Update, reports analytics, and
 * lowers the stored difficulty record. Update waits for the public isStarFinish flag and the sync
 * result before it allows OnClickClose. NextLevel, ResetCallBack and DestoryThis each tear the
 * battle scene down in their own way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DuplicateLevelWin : MonoBehaviour {
	public SkeletonAnimation CakeAnimation;
	public SkeletonAnimation WinAnimation;
	SkeletonAnimation MonsterAnimation;
	public SkeletonAnimation LightAnimation;

	public BattleLogic battlelogic;

	public Image WinRightTopBg;
	public Image WinLeftTopBg;
	public Image WinRigntDownBg;
	public Image WinLeftDownBg;
	public Image WinRightTop;
	public Image WinLeftTop;
	public Image WinRigntDown;
	public Image WinLeftDown;
	public Image wintittle;//标题图片

	public RewardItem RewardObj;
	public Image RewardIcon;
	public Image RewardBg;
	public Image RewardNumberBg;

	public RewardItem ExtraObj;
	public Image ExtraTittle;
	public Image ExtraIcon;
	public Image ExtraBg;
	public Image ExtraNumberBg;
	public Text ExtraNumberText;
	
	public static bool isShowShareReward = true;

	public WelroTro.Data.Level.LevelData levelData;

	public Image TenButtonImage;
	public Sprite TenLevelButtonSprite;
	/// <summary>
	/// Gates OnClickClose. Update sets it once the sync has resolved, or at once when there is no
	/// connection.
	/// </summary>
	bool isBtnCanClick = false;

	public GameObject EnergyBoard;

	public Transform bgTrans;
	public Text levelName;
	public Transform rewardFlyTrans;
	BattlePetData battlePetData;
	public GameObject lighttop;
	RewardItemMgr rewardItemMgr;
	void Awake(){
		// Both music and game state are reset in Awake, before Start plays the success sound.
		rewardItemMgr = GetComponentInChildren<RewardItemMgr>();
		WelroTro.WelrotroAudioSource.GetInstance().StopMusic();
		LinesDefine.GameState = 0;
	}
	public Image keyImage;
	public Image virusImage;
	public Image germsImage;
	public Text scoretext;
	public GameObject petSkillHP;
	public Transform star;
	public List<JSONObject> _beforeRankList2;//自己的


	[HideInInspector]
	public WinoneFirst winonefirstVoid;
	// Use this for initialization
	private int levelStar;
	public BattleLogic battleLogic;
	void Start ()
	{		
		// DestoryThis stays the escape handler until OnDestroy pops it.
		KeyManager.GetInstance().PushEscapeDelegate (DestoryThis);
		WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_Mission_Success");
		CakeAnimation.state.Complete += CompleteDelegate;
		// levelData comes from CustomsDataList, while SetLostData reads the level through
		// BlockManager's battle logic.
		levelData = WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData;
		// Copy level ids are offset by 1000 for the record, so level 1005 is stored as copy index
		// 5.
		LevelRecordDataList.GetInstance().AddCopyLevelPassData(levelData.levelManager._levelID - 1000, 1, "-1");
		WinIconShow();
		SetRewards(levelData.levelManager._levelID);
		WinSynchronization();

		TDGAMission.OnCompleted(levelData.levelManager.levelID.ToString());
		TalkDataManager.getInstance().PassCopyLevel(System.DateTime.Now.ToString(), levelData.levelManager.levelID.ToString());
		SetLostData();
	}

	/// <summary>
	/// Lowers the stored difficulty record by the level's win value. For example, a stored 10 with
	/// a minus value of 4 becomes 6, but a stored 3 would give -1, so the key keeps 3. lostCount is
	/// reset to 0, so the next loss streak starts counting from 1.
	/// </summary>
	public void SetLostData(){
		
		WelroTro.Data.Level.LevelData curentLevelData = BlockManager.GetBlockManager().battleLogic.currentLevelData;  					//拿到进入关卡的关卡表的数据
		WelroTro.Data.Level.LevelScoreAndDropsData currentLevelData = WelroTro.Data.Level.LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(curentLevelData.levelManager.levelID);	//拿到打通关卡后的该关卡的等级，用于计算
		
		
		if(PlayerPrefs.HasKey(LinesDefine.LevelRecordKey)){
			int lostRecord = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
			int a = lostRecord - currentLevelData.levelDifficulty_Win_MinusValue;
			if(a > 0){
				PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, a);
			}
		}
		LinesDefine.lostCount = 0;
	}
	
	public void WinSynchronization()//同步包
	{
		LevelRecordDataList.GetInstance().AddCopyLevelRecordData(levelData.levelManager._levelID - 1000, 1, string.Empty);
		// SynchronousFinish receives the result and stores it in isSysFinish and isSysSuc for
		// Update.
		WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous(SynchronousFinish,false);
	}
	
	public void CallBack(bool issuc)
	{
		NetLoading.GetInstance().EndLoading();
	}
	
	 /// <summary>
	 /// After the cake intro completes, it loops the matching stop clip. Level 1010 uses the finish
	 /// set and every other level uses the win set.
	 /// </summary>
	 public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if(levelData.levelManager._levelID == 1010){
			CakeAnimation.loop = true;
			CakeAnimation.AnimationName = "FB_FINISH_STOP";
		}else{
			CakeAnimation.loop = true;
			CakeAnimation.AnimationName = "FB_WIN_STOP";
		}
	}
	
	//设置动画
	public void WinIconShow(){
		WelroTro.HttpCommand.Data.HttpLevelOverReward levelOverReward = new WelroTro.HttpCommand.Data.HttpLevelOverReward();
		if(levelData.levelManager._levelID == 1010){
			WinTenAnimatorAndUI();
		}else if(levelData.levelManager._levelID == 1005){
			WinFiveAnimatorAndUI();
		}else{
			NormalWinAnimatorAndUI();
		}

	}
	/// <summary>
	/// Places the reward and extra slots symmetrically at x -152 and +152.
	/// </summary>
	public void WinTenAndFiveUI(){
		RewardObj.gameObject.SetActive(true);
		RewardObj.transform.localPosition = new Vector3(-152,-22,0);
		ExtraObj.gameObject.SetActive(true);
		ExtraObj.transform.localPosition = new Vector3(152,-22,0);
	}
	/// <summary>
	/// NormalWinUI is not called here, so the reward slot keeps its -152 position.
	/// </summary>
	public void WinFiveAnimatorAndUI(){
		WinTenAndFiveUI();
		NormalWinAnimator();
	}
	public void WinTenAnimatorAndUI(){
		WinTenAnimator();
	}
	public void WinTenAnimator(){
		CakeAnimation.AnimationName = "FB_FINISH_IN";
		WinAnimation.AnimationName = "FB_WIN_ZI";
		WinTenUI();
		LightAnimation.gameObject.SetActive(true);
		LightAnimation.AnimationName = "fb_win_guang";
		StartCoroutine(AddWinMonsterAnimation());
	}
	/// <summary>
	/// Requests the "common/100" bundle and polls it once per frame. When the bundle is ready, it
	/// spawns the prefab beside the cake animation and plays its "win" clip. DestoryThis releases
	/// this asset name.
	/// </summary>
	public IEnumerator AddWinMonsterAnimation(){
		string _monsterName = "common/100";
		AssetResources.instance.AddAssetName(_monsterName);
		AssetResources.instance.LoadAssetBundleByName(_monsterName);
		
		while (!AssetResources.instance.IsRequestDone(_monsterName))
		{
			yield return 0;
		}

		GameObject mosterPrefabs = AssetResources.instance.GetContentsByMainAssete<GameObject>("common/100", "common") as GameObject;
		GameObject monster = Instantiate(mosterPrefabs)as GameObject;
			monster.SetActive(true);
			monster.transform.SetParent(CakeAnimation.transform.parent);
			monster.transform.localPosition = new Vector3(4f,404,-12);
			monster.transform.localScale = new Vector3(106f,106f,112.6f);
			monster.transform.localEulerAngles = new Vector3(0,0,0);
			MonsterAnimation = monster.GetComponent<SkeletonAnimation>();
		MonsterAnimation.AnimationName = "win";
	}
	public void WinTenUI(){
		WinTenAndFiveUI();
		TenButtonImage.sprite = TenLevelButtonSprite;
		TenButtonImage.SetNativeSize();
	}
	public void NormalWinAnimatorAndUI(){
		NormalWinAnimator();
		NormalWinUI();
	}
	public void NormalWinAnimator(){
		CakeAnimation.AnimationName = "FB_WIN_IN";
		WinAnimation.AnimationName = "FB_WIN_ZI";
	}
	/// <summary>
	/// A single reward slot is centred at x 0.
	/// </summary>
	public void NormalWinUI(){
		RewardObj.transform.localPosition = new Vector3(0,-22,0);
		RewardObj.gameObject.SetActive(true);
	}
	//点击
	public void OnClickClose(){
		if(!isBtnCanClick){
			return;
		}
		MainMap_Change.DestoryBattleScene();
		battlelogic.RemoveUseAssetName();
		int levelId = WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID;

		Big_Map_Main.UpBigMap();
	}
	

	private static MapLevelWin _instance;
	public  static MapLevelWin GetInstance(){
		if(_instance == null){
			_instance = new MapLevelWin();
		}
		return _instance;
	}
	
	/// <summary>
	/// After a 0.05 second wait, the screenshot coroutine ends the loading indicator.
	/// </summary>
	public void StartCoroutine1(){
		StartCoroutine(screenshot(0.05f));
	}
	
	IEnumerator screenshot(float waitTime){	
		yield return new WaitForSeconds(waitTime);

		NetLoading.GetInstance().EndLoading();
	}
	
	private bool isInGuilding = false;
	private bool isShowFiveStar = false;
	public bool isStarFinish = false;
	private bool isSysFinish = false;
	private bool isSysSuc = true;
	public Canvas PlayerInfoUICanvas;
	public void StartPetThrowKey(){
		lighttop.SetActive(true);
	}
    IEnumerator ParticleOver(float time)
    {
        yield return new WaitForSeconds(time);
    }
	
	int rewardType = 0;
	WelroTro.Data.Level.LevelScoreAndDropsData curLevelScoreAndDropsData;
	/// <summary>
	/// Fills the reward slot from the level's score and drop record. Records that are missing or
	/// not of the copy level type leave the slots as they are, and then the extra reward is not
	/// shown. normalWinEnum and its counts are '|' separated, and only the first entry is
	/// displayed. For example, "12|30" with "5|1" shows prop 12 with count 5. int.Parse throws on
	/// non-numeric entries.
	/// </summary>
	public void SetRewards(int levelId){
		WelroTro.Data.Level.LevelScoreAndDropsData _levelScoreAndDrops = WelroTro.Data.Level.LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelId);
		curLevelScoreAndDropsData = _levelScoreAndDrops;
		if (_levelScoreAndDrops != null)
		{
			if (_levelScoreAndDrops.levelType != WelroTro.Data.Level.LevelScoreAndDropsData.LevelType.Type_CopyLevel)
			{
				return;
			}
			
			if (_levelScoreAndDrops.normalWinEnum != null)
			{
				string[] dropsEnumStr = _levelScoreAndDrops.normalWinEnum.Split('|');
				string[] dropsEnumRewardsStr = _levelScoreAndDrops.normalWinEnumRewardsCount.Split('|');
				for (int i = 0; i < dropsEnumStr.Length; i++)
				{
					if(i == 0){
						WelroTro.Data.PlayerData.PropData _prop = WelroTro.Data.PlayerData.PropDataList.GetInstance().GetPropdata(int.Parse(dropsEnumStr[i]));
						RewardObj.gameObject.SetActive(true);
						RewardObj.Init(_prop, int.Parse(dropsEnumRewardsStr[i]));
					}
					
				}
			}
			
    		berewardedwith0(AnimationOver);
		}
	}
	public void AnimationOver(bool a){
	}
	
	/// <summary>
	/// Looks up the extra reward by the copy index string, for example "5" for level 1005. If one
	/// exists, it shows the extra slot with its prop icon and count.
	/// </summary>
	public void berewardedwith0(WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
	{
		HttpFormData formData = new HttpFormData ();
		formData.AddField ("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
		formData.AddField ("Level", levelData.levelManager._levelID);
		
		WelroTro.HttpCommand.HttpCommandByPhp httpCmd = new WelroTro.HttpCommand.HttpCommandByPhp ();

        RewardData rewardData = CopyBattleManager.GetInstance().GetExtraReward((levelData.levelManager._levelID-1000).ToString());

        if (rewardData != null)
        {
            ExtraObj.gameObject.SetActive(true);
            WelroTro.Data.PlayerData.PropData item = WelroTro.Data.PlayerData.PropDataList.GetInstance().GetPropdata(rewardData.PropID);
            ExtraIcon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + item.Item_IconFileName,null);
            ExtraNumberText.text = rewardData.PropNum + "";
        }
	}
	/// <summary>
	/// Enables the close button when called.
	/// </summary>
	private void SynchronousFinishNull(bool isSuc)
	{
		int levelId = WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID;
		
		isBtnCanClick = true;
	}
	
	/// <summary>
	/// Only records the outcome; the follow-up work happens in Update on the next frame.
	/// </summary>
	private void SynchronousFinish(bool isSuc)
	{
		int levelId = WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID;
		isSysFinish = true;
		isSysSuc = isSuc;
		
		NetLoading.GetInstance().EndLoading();
	}

	/// <summary>
	/// Runs once per isStarFinish signal. With no connection, it enables the button at once. While
	/// the sync is pending, it waits. After the sync it shows the cached character data on success,
	/// or creates and shows the level's role locally on failure if the player lacks it; guide
	/// levels skip the display. Then it clears the flags so the block does not repeat.
	/// </summary>
	void Update()
	{

		if(isStarFinish)
		{
			if (!LinesDefine.IsConnnet)
			{
				isBtnCanClick = true;
				return;
			}
			else if (!isSysFinish)
			{
				if (!isBtnCanClick)
				{
				}
			}
			else
			{
				if(isSysSuc){
					if(!GuideDataManager.instance.IsGuideGetCharacterLevel(WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID)){
						WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.ShowCacheCharacterData();
					}
				}else{
					WelroTro.Data.Level.LevelScoreAndDropsData data = WelroTro.Data.Level.LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID);
					WelroTro.Data.PlayerData.PlayerCharacterData playerCharacterData = WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.getOneByID(data.roleId);
					if(playerCharacterData == null){
						isBtnCanClick = false;
						
						WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.newOne(data.roleId);
						if(!GuideDataManager.instance.IsGuideGetCharacterLevel(WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID)){
							WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.ShowNewCharacter(data.roleId, null, null);
						}
					}
				}
				
                isBtnCanClick = true;
                isSysFinish = false;
                isStarFinish = false;
        
			}
		}
	}

	/// <summary>
	/// Spawns a copy of the fly template under this screen at a world start position. It then sets
	/// the sprite, target, speed and the callback that the move component invokes.
	/// </summary>
	private void CreateLevelFlyReward(Vector3 startVec3_, Sprite showSpr_, Vector3 targetVec3_, float flyTimes_, MoveAni.MoveDelegate callBack_){
		Transform flyTrans = Instantiate(rewardFlyTrans) as Transform;
		flyTrans.parent = transform;
		flyTrans.localScale = new Vector3(1,1,1);
		flyTrans.position = startVec3_;
		MapLevelFlyReward flyReward = flyTrans.GetComponent<MapLevelFlyReward>();
		flyReward.InitFlyImage(showSpr_);
		flyReward.targetPos = targetVec3_;
		flyReward.speed = flyTimes_;
		flyReward.delMove = callBack_;
	}

	/// <summary>
	/// Level 1010 sends a reset request and leaves the teardown to ResetCallBack. Other levels tear
	/// down the battle and load the next level id, for example 1005 to 1006.
	/// </summary>
	public void NextLevel(){
		if(levelData.levelManager._levelID == 1010){
			RQOrderCopyReset req = new RQOrderCopyReset();
			HttpManager.GetInstance().SendPost(req, new RPOrderCopyReset(ResetCallBack), true);	
		}else{
			NetLoading.GetInstance().ShowGameLoading(true);
			Destroy(gameObject);
			MainMap_Change.changeInstance.Sences3D.SetActive(true);
			MainMap_Change.changeInstance.sakuraCamera.active = false;
			MainMap_Change.DestoryBattleScene();			
			battlelogic.RemoveUseAssetName();
			CopyBattleManager.GetInstance().ShowOrHideCopyLevel(true,true);	
			WelroTro.Data.Customs.CustomsDataList.GetInstance().ReadLevelData(levelData.levelManager._levelID+1);
		}
	}
	/// <summary>
	/// Loads the enter-copy dialog from Resources and places it under the child named "Canvas" at y
	/// -454. It then ends without yielding a frame.
	/// </summary>
	public IEnumerator GotoBattle(){
		GameObject go = Resources.Load("GameDialog/EnterCopyDialogPrefab") as GameObject;
		GameObject CheckpointDialogPrefabs = Instantiate(go) as GameObject;
		CheckpointDialogPrefabs.transform.parent = transform.FindChild("Canvas");
		CheckpointDialogPrefabs.transform.localPosition = new Vector3(0,-454,0);
		CheckpointDialogPrefabs.transform.localScale = new Vector3(1,1,1);
		yield break ;
	}

	/// <summary>
	/// On failure it only ends loading and leaves the win screen open.
	/// </summary>
	public void ResetCallBack(bool issuc, object[] objs)
	{
		NetLoading.GetInstance().EndLoading();
		if(issuc){
			
			NetLoading.GetInstance().ShowGameLoading(true);
			Destroy(gameObject);
			MainMap_Change.changeInstance.sakuraCamera.active = false;
			MainMap_Change.DestoryBattleScene();
			MainMap_Change.changeInstance.Map1();
			CopyBattleManager.GetInstance().ShowOrHideCopyLevel(true,false);	
			AssetResources.instance.RemoveUseAsseteName("common/DuplicateWinPrefabs");
			battlelogic.RemoveUseAssetName();
		}
	}

	/// <summary>
	/// Escape handler. Besides the win prefab, it also releases the monster asset name that
	/// AddWinMonsterAnimation added.
	/// </summary>
	public void DestoryThis(){
		NetLoading.GetInstance().ShowGameLoading(true);
		Destroy(gameObject);
		MainMap_Change.changeInstance.sakuraCamera.active = false;
		MainMap_Change.DestoryBattleScene();
		MainMap_Change.changeInstance.Map1();
		AssetResources.instance.RemoveUseAsseteName("common/DuplicateWinPrefabs");
		AssetResources.instance.RemoveUseAsseteName("common/100");
		CopyBattleManager.GetInstance().ShowOrHideCopyLevel(true,false);	
	}

	void OnDestroy(){
		KeyManager.GetInstance().PopEscapeDelegate (DestoryThis);
	}
}
