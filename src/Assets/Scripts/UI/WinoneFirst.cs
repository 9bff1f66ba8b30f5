/*
 * Share popup shown after a level win. number, set by the creator before Start, picks the variant:
 * 6 uses the TheFirst image, 5 the SurpassFriend image, and 8 and 9 the Japan and ThaiLand images.
 * Start calls LevelFirst or LevelTranscend on MapLevelWin and logs a talk event, picks the share
 * button set, and starts loading the sprite bundle. The button handlers forward the variant number
 * and image file name to maplevelwin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WinoneFirst : MonoBehaviour {

	[HideInInspector]
	public	MapLevelWin maplevelwin;
    [HideInInspector]
    public	int number;

	public	Image	OneICon;
	public	Text 	OneText;
	public	Image	xiaowanzi;
	public	Image	exit;
	public	Image	show;
	public	Image	goldbg;

	public	Sprite[] xiaowanzishow;

	public	GameObject type1;
	public	GameObject type2;

	public	Text info;
	public	GameObject UIimage;

	void Start () {
		// Only variant 6 also sets FirstTime to 1 on the player data.
		if(number == 6){
			maplevelwin.LevelFirst();

			WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.FirstTime = 1;
			TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffFirst, TalkDataManager.ShowOffFirstEvent, 1);
		}else if(number == 5){
			maplevelwin.LevelTranscend();

			TalkDataManager.getInstance().TalkData(TalkDataManager.ShowTranscend, TalkDataManager.ShowTranscendEvent, 1);
		}

		// When isShowWeixinShare is set, type2 is shown and type1 hidden; otherwise the reverse.
		if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.isShowWeixinShare){
			type1.SetActive(false);
			type2.SetActive(true);
		}else{
			type1.SetActive(true);
			type2.SetActive(false);
		}
		StartCoroutine(LoadSprite());

		info.text = "当日首次分享将获得" + maplevelwin.shareGoldNum + "金币";
	}
	IEnumerator LoadSprite(){
		AssetResources.instance.AddAssetName("shareWeiBo/ShareWeiBoImages");
		AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");
		// Polls once per frame until the bundle request finishes. The sprite is then chosen from
		// the inspector array, index 0 for variant 6 and index 1 for variant 5, and other variants
		// keep the current sprite.
		while(!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages")){
			yield return 0;
		}
		if(number == 6){
			xiaowanzi.sprite = xiaowanzishow[0];
		}else if(number == 5){
			xiaowanzi.sprite = xiaowanzishow[1];
		}else if(number == 8){
			yield break;
		}
	}

	public void japanceshi(){
		maplevelwin.JapanAddGold();
	}

	public void taiguoceshi(){
		maplevelwin.TaiguoAddGold();
	}

	void Update () {
	
	}

	public void Destorythis(){
		GameObject.Destroy(this.gameObject);
	}

	public void Oneyears(){
		maplevelwin.Tips(6,"ShareWeiboImage_TheFirst.png");
		TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffFirstShare, TalkDataManager.ShowOffFirstShareEvent, 1);
	}

	public void Surpass(){
		maplevelwin.Tips(5,"ShareWeiboImage_SurpassFriend.png");
		TalkDataManager.getInstance().TalkData(TalkDataManager.ShowTranscendShare, TalkDataManager.ShowTranscendShareEvent, 1);
	}

	/// <summary>
	/// Overwrites the text Start set from shareGoldNum.
	/// </summary>
	public void InitNum(int num){
		info.text = "当日首次分享将获得" + num + "金币";
	}
	public void OnClickWeixin(){
		maplevelwin.WeixinTips(5);
		TalkDataManager.getInstance().TalkData(TalkDataManager.ShowTranscendShare, TalkDataManager.ShowTranscendShareEvent, 1);
	}
	public void OnClickWeixin1(){
		maplevelwin.WeixinTips(6);
		TalkDataManager.getInstance().TalkData(TalkDataManager.ShowTranscendShare, TalkDataManager.ShowTranscendShareEvent, 1);
	}
	public void Oneyearsceshi(){
		maplevelwin.FirstAddGold();
	}
	public void japan(){
		maplevelwin.Tips(8,"ShareWeiboImage_Japan.png");
	}
	public void taiguo(){
		maplevelwin.Tips(9,"ShareWeiboImage_ThaiLand.png");
	}
	
}
