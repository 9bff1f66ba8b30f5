/*
 * Drives the copy battle screen: it binds each CopyItem child to a copy level, shows the reset
 * item count and the reset countdown, and scrolls a marquee banner. A static instance lets
 * CopyItem and CopyBattleManager reach the screen while it exists; Awake sets it, and OnDestroy
 * clears it along with the escape handler and guide targets. Entering a level goes through
 * GotoBattle, which lets only the current level through and hands off to CopyBattleManager. Resets
 * and automatic refreshes are server round trips whose callbacks update local level state and
 * redraw every CopyItem.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;

public class CopyBattleMain : MonoBehaviour
{
	// The guide steps shown on this screen, after ClickFunctionCopyLevel.
	static class KeyCode
	{
		public const int ShortGuide_CopyBattleMain2 = (int)GuideDataManager.MainGuideStep.StoryCopyLevel;
		public const int ShortGuide_CopyBattleMain3 = (int)GuideDataManager.MainGuideStep.ClickCopyLevel;
		public const int ShortGuide_CopyBattleMain4 = (int)GuideDataManager.MainGuideStep.StoryCopyLevel2;
	}

	/// <summary>
	/// Marquee speed in local units per second along x. With the ±1000 wrap in Update, one
	/// 2000-unit pass takes about 16.7 seconds.
	/// </summary>
	private Vector3 moveSpeed = new Vector3 (120, 0, 0);
	public GameObject info;
	public GameObject infoTip;
	public GameObject infoTip2;
	public Image Icon;
	public Text Num;
	public Text moveText;
	public Text tip;
	public static CopyBattleMain instance;
	
	void Awake ()
	{
		KeyManager.GetInstance ().PushEscapeDelegate (OnClickClose);
		instance = this;
		// The banner starts at the same x that Update wraps it back to.
		moveText.transform.localPosition = new Vector3 (1000, 0, 0);
	}
	
	void Start ()
	{	
		Init ();

		// Num shows the owned count of the reset item; missing data shows as x0.
		PropCkData ckdata = PropCkDataList.GetInstance ().GetPropCkdata(CopyBattleManager.ResetItemID);
		if(ckdata == null)
		{
			Num.text = "x0";
		}else{
			Num.text = "x" + ckdata.BuyNumber;
		}

		PropData data = PropDataList.GetInstance ().GetPropdata(CopyBattleManager.ResetItemID);
		if(data != null)
		{
			this.Icon.sprite = WelrotroSprite.LoadSprite ("Texture/PropIcon/"+data.Item_IconFileName);
			this.Icon.SetNativeSize();
		}

		Transform trans = this.transform.FindChild ("CopyLevelCanvas");
		if(trans != null)
		{
			GuideViewManager.SetGuideObject (GuideSelectObject.GuideSelectObjectType.UIObject, trans.gameObject, GuideDataManager.GuideType.MainGuide, KeyCode.ShortGuide_CopyBattleMain2);
			GuideViewManager.SetGuideObject (GuideSelectObject.GuideSelectObjectType.UIObject, trans.gameObject, GuideDataManager.GuideType.MainGuide, KeyCode.ShortGuide_CopyBattleMain4);
		}

		// Stores today's date under the copybattleredtag preference every time the screen starts.
		string   nowTime = System.DateTime.Now.ToString ("yyyy-MM-dd");
		PlayerPrefs.SetString("copybattleredtag",nowTime);

		// When the screen was opened to continue to the next level, it goes straight to the
		// current level's entry dialog.
		if (CopyBattleManager.GetInstance().isNextLevel)
		{
			GotoBattle(CopyBattleManager.GetInstance().curLevel);
		}
	}

	public void Init()
	{
		moveText.text = "挑战小丸子的<color=#e8bc23>梦想樱桃星球</color>，赢取海量<color=#ff008d>樱桃！</color>挑战进度每三天将自动刷新！";

		// Items and levels are paired by index, so the order of the CopyItem children must match
		// the order GetLevelByType returns. If there are more levels than items, no item is bound
		// at all.
		CopyItem[]  ss = this.transform.GetComponentsInChildren<CopyItem>();
		ArrayList  list = LevelScoreAndDropsDataList.GetInstance().GetLevelByType(LevelScoreAndDropsData.LevelType.Type_CopyLevel);
	
		tip.text = "剩余重置时间: <color=#51ff51><size=44>" + CopyBattleManager.GetInstance().LeftTime+"</size></color>";

		if (list.Count > ss.Length)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			LevelScoreAndDropsData  temp = list[i] as LevelScoreAndDropsData;
			if (temp != null)
			{
				ss[i].Init(temp.levelId);
				// Only the first item becomes the guide target for the click-level step.
				if(i ==0 )
				{
					GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, ss[i].gameObject, GuideDataManager.GuideType.MainGuide, KeyCode.ShortGuide_CopyBattleMain3);
				}
			}
		}
	}
	private float freshtime = 0;
	void Update()
	{
		Vector3 move = moveSpeed * Time.deltaTime;
		
		if (moveText)
		{
			moveText.transform.localPosition -= move;
		}
		if (moveText.transform.localPosition.x < -1000)
		{
			moveText.transform.localPosition = new Vector3(1000, 0, 0);
		}

		tip.text = "剩余重置时间: <color=#51ff51><size=44>" + CopyBattleManager.GetInstance().LeftTime + "</size></color>";

		// LeftTime is formatted text, so the countdown counts as finished when it reads the
		// zero-seconds string. While it stays there, the copy request goes out about every five
		// seconds, and AutoFreshLevelCallBack resets the timer.
		if (CopyBattleManager.GetInstance().LeftTime.Equals ("0秒"))
		{
			freshtime += Time.deltaTime;

			if(freshtime>5.0f)
			{
				freshtime = 0;
				RQOrderCopyRward rqOrder = new RQOrderCopyRward();
				RPOrderCopyReward data = new RPOrderCopyReward(AutoFreshLevelCallBack);
				HttpManager.GetInstance().SendPost(rqOrder, data);
			}
		}
	}

	/// <summary>
	/// freshtime is reset whether or not the request succeeded. On success, the local copy pass
	/// records are cleared and marked synchronized before the items redraw.
	/// </summary>
	private void AutoFreshLevelCallBack(bool isSuc,object[] objs)
	{
		freshtime = 0;
		if(isSuc)
		{
			LevelRecordDataList.GetInstance().ClearCopyLevelPassData();
			LevelRecordDataList.GetInstance().CopyLevelSynchronousSuccess();

			RefreshLevel();
		}
	}

	/// <summary>
	/// The flag is not read; this behaves exactly like the parameterless overload.
	/// </summary>
	public void RefreshLevel(bool iscu)
	{
		RefreshLevel ();
	}

	public void RefreshLevel()
	{
		CopyItem[]  ss = this.transform.GetComponentsInChildren<CopyItem>();
		for (int i = 0; i < ss.Length; i++)
		{
			ss[i].RefreshItem();
		}
	}

	/// <summary>
	/// 挑战样樱主题关卡
	/// </summary>
	/// <param name="levelId"></param>
	public void GotoBattle(int levelId)
	{
		// Only the level equal to curLevel can be entered. Lower levels show an already-passed
		// prompt and higher ones a cannot-challenge prompt.
		if (CopyBattleManager.GetInstance().curLevel > levelId)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("您已通过此关","PlayerInfoUICanvas");
			return;
		}else if (CopyBattleManager.GetInstance().curLevel < levelId)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("您还不能挑战此关","PlayerInfoUICanvas");
			return;
		}
		// ReadLevelData fills CustomsDataList.levelData, which is read right after.
		CustomsDataList.GetInstance().ReadLevelData(levelId);
		LevelData levelData = CustomsDataList.GetInstance().levelData;    
     
		// 由于挑战副本关卡时，精灵会一直处于小关的精灵状态。
		// >所以，在要挑战前，修改关卡精灵状态，根据关卡的ID改变精灵的状态。
		PlayerInfo.instance.ResetCharacterList();
		CopyBattleManager.GetInstance().EnterCopyLevelNewCheck();
	}
	
	public IEnumerator GotoBattle()
	{
		NetLoading.GetInstance().ShowLoading();
		
		string copyBattleAssetName = "common/EnterCopyDialogPrefab";
		AssetResources.instance.AddAssetName(copyBattleAssetName);
		AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
		
		// Polls once per frame until the bundle request finishes. The loading overlay stays up
		// meanwhile and is closed before the prefab is checked for null.
		while (!AssetResources.instance.IsRequestDone(copyBattleAssetName)){
			yield return 0;
		}
		
		NetLoading.GetInstance().EndLoading();
		
		GameObject go = AssetResources.instance.GetContentsByAssetBundle<GameObject> (copyBattleAssetName, "EnterCopyDialogPrefab");
		if (go == null)
		{
			yield break;
		}
		GameObject CheckpointDialogPrefabs = Instantiate(go) as GameObject;
		
		CheckpointDialogPrefabs.transform.parent = this.transform.FindChild ("Canvas");
		// The dialog sits 454 units below the Canvas origin at unit scale, the same placement
		// CopyBattleManager uses.
		CheckpointDialogPrefabs.transform.localPosition = new Vector3(0, -454, 0);
		CheckpointDialogPrefabs.transform.localScale = new Vector3(1, 1, 1);
	}
	
	public void ClickInfo()
	{
		if (!info.activeSelf)
		{
			info.gameObject.SetActive(true);
		}
	}
	
	public void ClickInfoClose()
	{
		if (info.activeSelf)	
		{
			info.gameObject.SetActive(false);
		}
		
	}
	public void ClickInfoTipClose()
	{
		if (infoTip.activeSelf)	
		{
			infoTip.gameObject.SetActive(false);
		}
		
	}
	
	public void ClickInfoTip2Close()
	{
		if (infoTip2.activeSelf)	
		{
			infoTip2.gameObject.SetActive(false);
		}	
	}
	
	public void ClickInfoTip2OK()
	{
		RQOrderCopyReset rqOrder = new RQOrderCopyReset();
		RPOrderCopyReset data = new RPOrderCopyReset(ResetCallBack);
		HttpManager.GetInstance().SendPost(rqOrder, data); 
	}
		
	public void ClickReset()
	{	
		int resetNum = PropCkDataList.GetInstance().GetBuyNumber (CopyBattleManager.ResetItemID);
		Debuger.Log ("==============================" + resetNum);
		if(resetNum<=0)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("您没有刷新符","PlayerInfoUICanvas");
			return;
		}

		// 1001 is the lowest value curLevel can take. There infoTip is shown; otherwise infoTip2
		// opens, and ClickInfoTip2OK sends the reset request.
		if (CopyBattleManager.GetInstance().curLevel == 1001)
		{		
			if (!infoTip.activeSelf)
			{
				infoTip.gameObject.SetActive(true);
			}
		}
		else
		{
			if (!infoTip2.activeSelf)
			{
				infoTip2.gameObject.SetActive(true);
			}		
		}	
	}
	
	/// <summary>
	/// On success, the local reset item count drops by one without going below zero, the levels
	/// redraw and the label updates. The same copy request the auto refresh uses is then sent, and
	/// its callback ItemRresh closes the loading overlay and redraws again.
	/// </summary>
	private void ResetCallBack(bool isSuc, object[] objs)
	{		
		if (isSuc)
		{
			PropCkData propData = PropCkDataList.GetInstance().GetPropCkdata(CopyBattleManager.ResetItemID);
			if(propData != null && propData.BuyNumber > 0)
			{
				propData.BuyNumber --;
			}
			if (infoTip2.activeSelf)	
			{
				infoTip2.gameObject.SetActive(false);
			}
			RefreshLevel();

			if(propData.BuyNumber<0)
			{
				propData.BuyNumber =0;
			}
			Num.text = "x"+ propData.BuyNumber;	

			RQOrderCopyRward rqOrder = new RQOrderCopyRward();
			RPOrderCopyReward data = new RPOrderCopyReward(ItemRresh);
			HttpManager.GetInstance().SendPost(rqOrder, data); 
		}
		else
		{
			if (infoTip2.activeSelf)	
			{
				infoTip2.gameObject.SetActive(false);
			}
			NetLoading.GetInstance().EndLoading();
		}
	}

	private void ItemRresh(bool isSuc,object[] objs)
	{
		NetLoading.GetInstance ().EndLoading ();
		
		if(isSuc)
		{
			RefreshLevel();
		}
	}
	
	public void OnClickClose() 
	{
		CopyBattleManager.GetInstance().DestroyCopy();
	}

	/// <summary>
	/// Pops the escape delegate Awake pushed, clears the static instance so other code stops
	/// reaching this screen, removes all three guide targets and clears isNextLevel.
	/// </summary>
	void OnDestroy () 
	{
		KeyManager.GetInstance ().PopEscapeDelegate (OnClickClose);
		instance = null;
		GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, KeyCode.ShortGuide_CopyBattleMain3);
		GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, KeyCode.ShortGuide_CopyBattleMain2);
		GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, KeyCode.ShortGuide_CopyBattleMain4);

		CopyBattleManager.GetInstance().isNextLevel = false;
	}

}
