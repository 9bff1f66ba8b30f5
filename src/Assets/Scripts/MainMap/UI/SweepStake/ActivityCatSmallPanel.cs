/*
 * Drives a lucky-draw cat panel. On start it requests sign data from the server, counts the
 * remaining prop 19 vouchers into s, and picks the start button art from the free-draw timer, the
 * voucher count or the 50-diamond price. StartSweepStake disables the controls and posts a draw
 * request. berewardedwithhome0 keeps the first returned prize in IconID, number1 and propdata,
 * adds the other prizes to stock, then plays the Spine run animation. The Spine event "huidiao" in
 * EventDelegate1 switches to the stop loop and spawns the prize popup through foundprefabs, and
 * iamgehuifu re-enables the controls and credits the first prize. The field sss records which draw
 * path ran and decides whether uibutton gets disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Spine;
using LitJson;

using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityCatSmallPanel : MonoBehaviour
{

	public Text text1;
	public SkeletonAnimation skeleanimation;
	public Button sweepstakebutton;
	public GameObject hourtransform;
	public Text golds;
	public Image shopbutton;
	public GameObject[] proptransform;
	public GameObject Hospitalityvolume;
	public Image Hospitalityvolumeimage;
	public Text Hospitalityvolumetext;
	public PropCkData Hospitalityvolumedata;
	public GameObject shopzuanshi;
	public GameObject Hospitalityvolumeparent;
	public Image ShopButtonImage;


	[HideInInspector] public GameObject prefab;

	public Animator AnimatorParent;
	public UIButtonAnimation uibutton;

	private int number = 3;
	/// <summary>
	/// Type and amount of the first prize from the latest draw response. The defaults 2 and 2000
	/// hold until berewardedwithhome0 overwrites them together with propdata.
	/// </summary>
	[HideInInspector] public int IconID = 2;
	[HideInInspector] public int number1 = 2000;
	public Button exitbutton;
	public Button showbutton;
	public int CatFreenumber;
	public int CatFree;

	private List<AwardData> awardList = new List<AwardData> ();
	[HideInInspector] public PropData propdata;

	/// <summary>
	/// Remaining voucher count: BuyNumber minus UseNumber of PropCkData 19, recomputed by
	/// propInstance. StartSweepStake, AnimatorHold, PlayerAnimatior and iamgehuifu branch on it to
	/// choose voucher behaviour.
	/// </summary>
	[HideInInspector] private int s;

	/// <summary>
	/// Marks the draw path: 0 for a timer-free draw, 100 for a voucher draw, and -100 when the draw
	/// was refused or failed. PlayerAnimatior reads it to decide what to consume and then adds 1,
	/// and screenshot1 leaves uibutton enabled while it is -100.
	/// </summary>
	private int sss = 1;



	public GameObject stateprefabs2;

	[HideInInspector] public GameObject stateprefabs;

	public GameObject Animator1;

	[HideInInspector] public GameObject AnimatorParent1;


	public GameObject stateprefabs1;

	void Start ()
	{
		CatFreenumber = 5;
		CatFree = 5;

		// propInstance does not wait for this request's response; it reads PropCkDataList as it
		// stands when Start runs.
		Instance ();

		propInstance ();

		// Subscribed once here, so EventDelegate1 sees every Spine event for the life of the
		// panel, including the huidiao event that ends a draw.
		skeleanimation.state.Event += EventDelegate1;
	}

	void Update ()
	{

		if (PlayerInfo.instance.playerData.sweepstakeGiveTime == 0) {
		} else {
		}

	}

	public void Instance ()
	{
		CatSmallData (SignCallBack);
	}

	/// <summary>
	/// Posts the player ID to the sign-count endpoint. The response goes to
	/// CatSmallDataByPHPCallBack, which receives gameEventCallBack but does not invoke it.
	/// </summary>
	public void CatSmallData (CommandDelegateGameCallBack gameEventCallBack)
	{

		HttpFormData gameEventData = new HttpFormData ();
		gameEventData.AddField ("playerID", PlayerInfo.instance.playerData.playerID);
		HttpCommandByPhp CatSmallDataCommand = new HttpCommandByPhp ();
		CatSmallDataCommand.HttpCommandByPHP (CatSmallDataByPHPCallBack, gameEventCallBack, "PlayerSignAction/getPlayerSignNum/", gameEventData);
	}


	/// <summary>
	/// With status 1, each element of data.reward becomes a SignBiao whose ID is its signDay string
	/// parsed as int, so a non-numeric value throws. Each one is appended to PropCkDataList's
	/// shared PropCkList, then SetData runs. The loading overlay is ended after every outcome,
	/// including a failed request.
	/// </summary>
	public void CatSmallDataByPHPCallBack (bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess) {
			Debuger.Log ("UseShopByPHPCallBack ===" + result);
			JsonData jsondata = JsonMapper.ToObject (result);
			int status = (int)jsondata ["status"];
			if (status == 1) {
				JsonData datajson = jsondata ["data"];
				JsonData signArrayData = datajson ["reward"];
				if (signArrayData != null) {
					ArrayList SignList = PropCkDataList.GetInstance ().PropCkList;


					for (int i = 0; i < signArrayData.Count; i++) {
						SignBiao _SignBiao = new SignBiao ();
						_SignBiao.ID = int.Parse ((string)signArrayData [i] ["signDay"]);
						_SignBiao.Type = 0;

						JsonData signdata = signArrayData [i] ["signReward"];
						SignList.Add (_SignBiao);

					}

					if (signArrayData.IsObject) {
						PlayerInfo.instance.playerData.sweepstakeGiveTime = int.Parse ((string)signArrayData ["signname"]);
					}
					PlayerInfo.instance.playerData.sweepstakeGiveTime = 0;
					PropCkDataList.GetInstance ().SetData ();
				}

			}
		} else {

		}

		NetLoading.GetInstance ().EndLoading ();
	}

	void SignCallBack (bool isSuc)
	{
	}



	/// <summary>
	/// Recomputes s, which stays 0 when no PropCkData 19 exists, and writes it to the counter text.
	/// It then chooses the start button art, hands props to the slots and ends the loading overlay.
	/// </summary>
	public void propInstance ()
	{
		s = 0;
	

		PropData _propdata = PropDataList.GetInstance ().GetPropdata (19);



		Hospitalityvolumedata = PropCkDataList.GetInstance ().GetPropCkdata (19);

	
		if (Hospitalityvolumedata != null) {
			s = Hospitalityvolumedata.BuyNumber - Hospitalityvolumedata.UseNumber;
		}

		Hospitalityvolumetext.text = string.Empty + s;



		// The timer check comes first. Example: with LuckyFreeGiveTime 0 and s 3, only the free
		// label is set. With LuckyFreeGiveTime 86400 and s 3, the voucher widget shows and the
		// timer hides. With s 0, the start label and diamond price show.
		if (PlayerInfo.instance.playerData.LuckyFreeGiveTime == 0) {

			shopbutton.sprite = Resources.Load<Sprite> ("Texture/SweepStakemade/textbencimianfei");
			shopbutton.SetNativeSize ();


		} else if (s > 0) {

			Hospitalityvolume.gameObject.SetActive (true);
			shopbutton.sprite = Resources.Load<Sprite> ("Texture/SweepStakemade/textbencimianfei");
			shopbutton.SetNativeSize ();
			hourtransform.gameObject.SetActive (false);
		} else {
			shopzuanshi.gameObject.SetActive (true);
			shopbutton.sprite = Resources.Load<Sprite> ("Texture/SweepStakemade/textkaishi");
			shopbutton.SetNativeSize ();
		}


		// Slot i shows Proplist[i] by position. The loop returns once i passes the slot count, and
		// the inner check skips the index equal to it.
		for (int i = 0; i < PropDataList.GetInstance ().Proplist.Count; i++) {

			if (i > proptransform.Length) {
				return;
			}


			PropData propdata = PropDataList.GetInstance ().Proplist [i] as PropData;
			if (propdata.Item_ID > 99 && propdata.Item_ID < 10) {
				continue;
			}

			if (i < proptransform.Length) {
				proptransform [i].GetComponent<State> ().Addinstance (propdata);
			}

		}




		NetLoading.GetInstance ().EndLoading ();
	}


	/// <summary>
	/// Spawns a copy of stateprefabs2 under PlayerInfoUICanvas at local origin and unit scale, and
	/// keeps the instance in stateprefabs.
	/// </summary>
	public void state ()
	{
		stateprefabs = Instantiate (stateprefabs2) as GameObject;
		stateprefabs.transform.SetParent (GameObject.Find ("PlayerInfoUICanvas").transform);
		stateprefabs.transform.localPosition = new Vector3 (0f, 0f, 0f);
		stateprefabs.transform.localScale = new Vector3 (1f, 1f, 1f);
	}



	public void free ()
	{

	}


	public void AnimationOver (bool a)
	{
	}

	/// <summary>
	/// Shows the timer object only when no vouchers remain.
	/// </summary>
	public void AnimatorHold ()
	{
		if (s > 0) {
			hourtransform.gameObject.SetActive (false);
		} else {
			hourtransform.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Greys the background and disables the draw, exit and show buttons, then picks a path in
	/// priority order: timer-free draw, voucher draw, refusal when diamonds are under 50, else a
	/// paid draw. The paid path deducts 50 diamonds locally and spawns the cat Animator before the
	/// request. Each accepted path sends the same luckDraw2 request.
	/// </summary>
	public void StartSweepStake ()
	{
		ShopButtonImage.sprite = Resources.Load<Sprite> ("UI/Image/Battlestart/gray_button(da)");
		ShopButtonImage.SetNativeSize ();

		// Started before the branch. A refusal sets sss to -100 synchronously, so the coroutine
		// sees it 0.2 s later and uibutton stays enabled.
		StartCoroutine (screenshot1 (0.2f));

		if (s > 0) {
			shopbutton.sprite = Resources.Load<Sprite> ("Texture/SweepStakemade/textbencimianfei_gray");
			shopbutton.SetNativeSize ();
		} else {
			shopbutton.sprite = Resources.Load<Sprite> ("Texture/SweepStakemade/textkaishi_gray");
			shopbutton.SetNativeSize ();
		}
		sweepstakebutton.enabled = false;
		exitbutton.enabled = false;
		showbutton.enabled = false;

		if (PlayerInfo.instance.playerData.LuckyFreeGiveTime == 0) {

			sss = 0;
			LinesGameHttpByPhp.GetInstance ().CatCheckEvent (1);
			berewardedwith0 (AnimationOver);
		} else if (s > 0) {
			sss = 100;

			TalkDataManager.getInstance ().EventWithLevelAndRole (TalkDataManager.ShowFortuneCatFree, 0);
			berewardedwith0 (AnimationOver);
		} else if (PlayerInfo.instance.playerData.playerDiamonds < 50) {

			SystemPopUpBox.GetInstance ().ShowPromptInfoBg ("钻石不足请及时充值", "PlayerInfoUICanvas"); 
			sss = -100;
			sweepstakebutton.enabled = true;
			exitbutton.enabled = true;
			showbutton.enabled = true;
			ShopButtonImage.sprite = Resources.Load<Sprite> ("UI/Image/Battlestart/yellow_button(da)");
			ShopButtonImage.SetNativeSize ();
			uibutton.enabled = true;
		} else {
			PlayerInfo.instance.playerData.playerDiamonds -= 50;
			AnimaionInstance ();




			TalkDataManager.getInstance ().EventWithLevelAndRole (TalkDataManager.ShowortuneCat, 0);
			berewardedwith0 (AnimationOver);
		}

	}

	/// <summary>
	/// Instantiates Animator1 as a child of this panel at local origin and unit scale.
	/// AnimatorParent is the first Animator in its children, and its GameObject is renamed
	/// catsmall. iamgehuifu destroys the instance.
	/// </summary>
	public void AnimaionInstance ()
	{
		AnimatorParent1 = Instantiate (Animator1) as GameObject;
		AnimatorParent = AnimatorParent1.GetComponentInChildren<Animator> ();
		AnimatorParent1.gameObject.transform.parent = gameObject.transform;
		AnimatorParent1.transform.localPosition = new Vector3 (0f, 0f, 0f);
		AnimatorParent1.transform.localScale = new Vector3 (1f, 1f, 1f);
		AnimatorParent.name = "catsmall";
	
	}

	//请求数据
	public void berewardedwith0 (CommandDelegateGameCallBack gameEventCallBack)
	{

		// The response goes to berewardedwithhome0, which invokes gameEventCallBack only when the
		// request itself fails.
		HttpFormData gameEventData = new HttpFormData ();
		gameEventData.AddField ("playerID", PlayerInfo.instance.playerData.playerID);
		HttpCommandByPhp homeCommand = new HttpCommandByPhp ();
		homeCommand.HttpCommandByPHP (berewardedwithhome0, gameEventCallBack, "PlayerLuckDrawAction/luckDraw2/", gameEventData);
	}

	public void berewardedwithhome0 (bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{

		if (isSuccess) {

			JsonData jsondata = JsonMapper.ToObject (result);
			int status = (int)jsondata ["status"];
			if (status == 1) {

				JsonData datajson = jsondata ["data"];
				Debuger.Log ("返回的使得很慢的东西呢？" + datajson);

				if (datajson != null) {


					// An empty prize array gets no animation, so the buttons are restored here
					// instead of by iamgehuifu.
					if (datajson.Count == 0) {
						RestoreButtons ();
						return;
					}


					// The first entry becomes the shown prize, credited later by iamgehuifu; each
					// later entry is added to that prop's BuyNumber at once. Example: [{propID 12,
					// propNum 30}, {propID 19, propNum 1}] shows 30 of prop 12 and raises prop
					// 19's BuyNumber by 1 now.
					for (int i = 0; i < datajson.Count; i++) {
						int id = int.Parse ((string)datajson [i] ["propID"]);

						int Number = int.Parse ((string)datajson [i] ["propNum"]);

						if (i == 0) {
							IconID = id;
							number1 = Number;
							propdata = PropDataList.GetInstance ().GetPropdata (IconID);

						} else {

							PropCkData propCkData = PropCkDataList.GetInstance ().GetPropCkdata (id);
							propCkData.BuyNumber += Number;
						}



					}





				
					UiimageScale ();
					PlayerAnimatior ();


				}
			} else {
				// Any other status restores the buttons and shows the server's info.message text.
				RestoreButtons ();
				string message = (string)jsondata ["info"] ["message"];
				SystemPopUpBox.GetInstance ().ShowPromptInfoBg (message, "PlayerInfoUICanvas");
			} 

			// Responses that arrived return here, so the code below runs only for a failed
			// request.
			return;
		}



		RestoreButtons ();

		if (gameEventCallBack != null) {
			gameEventCallBack.Invoke (isSuccess);
		}
	}

	/// <summary>
	/// Returns the panel to idle after a refused or failed draw: sss becomes -100, the three
	/// buttons and uibutton are enabled, and the background turns yellow.
	/// </summary>
	private void RestoreButtons ()
	{
		sss = -100;
		sweepstakebutton.enabled = true;
		exitbutton.enabled = true;
		showbutton.enabled = true;
		ShopButtonImage.sprite = Resources.Load<Sprite> ("UI/Image/Battlestart/yellow_button(da)");
		ShopButtonImage.SetNativeSize ();
		uibutton.enabled = true;
	}







	public void UiimageScale ()
	{


	}

	/// <summary>
	/// Plays the run animation once when the first prize amount is positive, then settles the
	/// draw's cost. A timer-free draw (sss 0) sets LuckyFreeGiveTime to 86400 (1*24*60*60) and
	/// shows the timer. Other draws take one voucher off BuyNumber and refresh through
	/// propInstance, but only when s is nonzero and vouchers remain. Paid draws reach here with s
	/// not above 0, so nothing is consumed.
	/// </summary>
	public void PlayerAnimatior ()
	{
		if (number1 > 0) {


			skeleanimation.enabled = false;
			skeleanimation.enabled = true;
		
			skeleanimation.loop = false;
		
			skeleanimation.AnimationName = "zhaocaimao_run";


			if (sss != 0) {
				if (s != 0) {
					if (Hospitalityvolumedata.BuyNumber - Hospitalityvolumedata.UseNumber > 0) {
						Hospitalityvolumedata.BuyNumber = Hospitalityvolumedata.BuyNumber - 1;
						propInstance ();
					}

				}
			} else {
				PlayerInfo.instance.playerData.LuckyFreeGiveTime = 1 * 24 * 60 * 60;
				hourtransform.gameObject.SetActive (true);

			}
			sss = sss + 1;
			if (number == 0) {

			}


		} else {
		
		}

	}

	//恢复使用
	public void iamgehuifu ()
	{
		// Re-enables the controls, removes the cat Animator instance and resets the label and
		// timer from s. It then credits the first prize: IconID 11, 12, 14 and 15 add number1 to
		// golds, diamonds, germs and virus, and any other ID adds it to that prop's BuyNumber.
		sweepstakebutton.enabled = true;
		ShopButtonImage.sprite = Resources.Load<Sprite> ("UI/Image/Battlestart/yellow_button(da)");
		ShopButtonImage.SetNativeSize ();
		exitbutton.enabled = true;
		showbutton.enabled = true;
		uibutton.enabled = true;
		//销毁预设器
		if (AnimatorParent1 != null) {
			Destroy (AnimatorParent1.gameObject);
		}

		if (s > 0) {
			shopbutton.sprite = Resources.Load<Sprite> ("Texture/SweepStakemade/textbencimianfei");
			shopbutton.SetNativeSize ();
			hourtransform.gameObject.SetActive (false);
		} else {
			shopbutton.sprite = Resources.Load<Sprite> ("Texture/SweepStakemade/textkaishi");
			shopbutton.SetNativeSize ();
			hourtransform.gameObject.SetActive (true);
		}
		if (IconID == 11) {
			PlayerInfo.instance.playerData.playerGolds += number1;
		} else if (IconID == 12) {
			PlayerInfo.instance.playerData.playerDiamonds += number1;
		} else if (IconID == 14) {
			PlayerInfo.instance.playerData.playerGerms += number1;
		} else if (IconID == 15) {
			PlayerInfo.instance.playerData.playerVirus += number1;


		} else {
			PropCkData _propdata = PropCkDataList.GetInstance ().GetPropCkdata (IconID);
			_propdata.BuyNumber = _propdata.BuyNumber + number1;
		}
	
	}


	/// <summary>
	/// Waits, then shows the prize popup and clears awardList. EventDelegate1 starts it with a zero
	/// delay.
	/// </summary>
	IEnumerator screenshot (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);

		foundprefabs ();
		awardList.Clear ();
	}

	/// <summary>
	/// Both branches spawn a fresh stateprefabs1 under PlayerInfoUI/PlayerInfoUICanvas and pass
	/// propdata and number1 to its Sweepstakeup. The prefab field is replaced with the new
	/// instance, then the UI_Pet_LevelUp sound plays.
	/// </summary>
	public void foundprefabs ()
	{
		if (prefab == null) {
			prefab = Instantiate (stateprefabs1) as GameObject;
			prefab.gameObject.transform.parent = GameObject.Find ("PlayerInfoUI/PlayerInfoUICanvas").transform;
			prefab.transform.localPosition = new Vector3 (0, 0, 0);
			prefab.transform.localScale = new Vector3 (1f, 1f, 1f);

			Sweepstakeup _nSweepstakeup = prefab.GetComponent<Sweepstakeup> ();
			_nSweepstakeup.transform (propdata, number1);



		} else {
			prefab = null;
			prefab = Instantiate (stateprefabs1) as GameObject;
			prefab.gameObject.transform.parent = GameObject.Find ("PlayerInfoUI/PlayerInfoUICanvas").transform;

			prefab.transform.localPosition = new Vector3 (0, 0, 0);
			prefab.transform.localScale = new Vector3 (1f, 1f, 1f);

			Sweepstakeup _nSweepstakeup = prefab.GetComponent<Sweepstakeup> ();
			_nSweepstakeup.transform (propdata, number1);

		}
		//显示获得的道具

		WelrotroAudioSource.GetInstance ().PlaySoundOnName ("UI_Pet_LevelUp");


	}

	/// <summary>
	/// Acts only on the Spine event whose String is huidiao: it switches to the looping stop
	/// animation and opens the prize popup via screenshot.
	/// </summary>
	public void EventDelegate1 (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{

		if (e.String == "huidiao") {
			skeleanimation.loop = true;
			skeleanimation.AnimationName = "zhaocaimao_stop";
		



			StartCoroutine (screenshot (0));

		}

	}

	/// <summary>
	/// Disables uibutton after the delay, unless the draw was refused or failed in the meantime
	/// (sss -100).
	/// </summary>
	IEnumerator screenshot1 (float waitTime)
	{

		yield return new WaitForSeconds (waitTime);
		if (sss != -100) {
			uibutton.enabled = false;
		}
	}

	/// <summary>
	/// Closes only while exitbutton is enabled, so a close request during a draw is ignored. On
	/// close it fires the close talk event and releases the common/SweepstakePass asset name.
	/// </summary>
	public void DestoryThis ()
	{


		if (exitbutton.enabled == false) {
			return;
		}

		Destroy (gameObject);
		TalkDataManager.getInstance ().EventWithLevelAndRole (TalkDataManager.ShowortuneCatClose, 0);

		AssetResources.instance.RemoveUseAsseteName ("common/SweepstakePass");
	}

	private void OnDestroy ()
	{
		// Unregisters DestoryThis from KeyManager's escape handlers whichever way the panel is
		// destroyed.
		KeyManager.GetInstance ().PopEscapeDelegate (DestoryThis);
	}
}
