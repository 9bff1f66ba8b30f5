/*
 * Share panel for a passed level. Start chooses the share button set, Showdisplay sets the gold
 * hint and loads the share image, and the share buttons hide parts of the panel, wait 0.05 s, then
 * ask MapLevelWin to share. showSpriteName, stored by Showdisplay, becomes the file name passed to
 * Tips, so Showdisplay must run before HideButton or WeiboButton.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;

public class displayPass : MonoBehaviour {

	public	Text 	level;
	public	Text 	number;
	public Button hiddenbutton;

	public	MapLevelWin maplevewin;

	public	bool IsShow;

	public	Image				xiaowanzi;

	public	GameObject type1;
	public	GameObject type2;

	public	Text info;

	string showSpriteName;

	// Use this for initialization
	void Start () {
		if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.isShowWeixinShare){
			type1.SetActive(false);
			type2.SetActive(true);
		}else{
			type1.SetActive(true);
			type2.SetActive(false);
		}
	}
	IEnumerator LoadSprite(string spriteName){
		AssetResources.instance.AddAssetName("shareWeiBo/ShareWeiBoImages");
		AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");
		Sprite placeholder = null;
		// While the bundle is still loading, a placeholder from Resources is shown.
		if(!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages")){
			placeholder = Resources.Load<Sprite>("Texture/ShareImage/Showweibo_0");
			xiaowanzi.sprite = placeholder;
		}
		while(!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages")){
			yield return 0;
		}
		// The bundle sprite replaces only an empty Image or the placeholder. If the bundle was
		// ready at once, placeholder stays null, so an Image that already has a sprite keeps it.
		if(xiaowanzi.sprite == null || xiaowanzi.sprite == placeholder){
			xiaowanzi.sprite = WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages", spriteName);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(int num){
		// IsShow controls whether the gold hint appears at all; when false, the text is cleared
		// and hidden.
		if (IsShow) {
			info.gameObject.SetActive(true);
			info.text = "当日首次分享将获得" + num + "金币";
		} else {
			info.text = null;
			info.gameObject.SetActive(false);
		}
	}

	public void Showdisplay(int levels,int numbers,string spriteName){
		if (IsShow) {
			info.gameObject.SetActive(true);
			info.text = "当日首次分享将获得" + maplevewin.shareGoldNum + "金币";
		} else {
			info.text = null;
			info.gameObject.SetActive(false);
		}
		showSpriteName = spriteName;
		StartCoroutine(LoadSprite(spriteName));
	}

	public void HideButton(){
		hiddenbutton.gameObject.SetActive(false);
		info.gameObject.SetActive(false);
		// The button and hint are hidden before the delayed Tips call.
		StartCoroutine(screenshot(0.05f));
		TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffShare, TalkDataManager.ShowOffShareEvent, 1);
	}

	public void WeiboButton(){
		type2.SetActive(false);
		info.gameObject.SetActive(false);
		StartCoroutine(screenshot(0.05f));
		TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffShare, TalkDataManager.ShowOffShareEvent, 1);
	}

	public void WeixinButton(){
		type2.SetActive(false);
		info.gameObject.SetActive(false);
		StartCoroutine(weixinScreenshot(0.05f));
		TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffShare, TalkDataManager.ShowOffShareEvent, 1);
	}

	/// <summary>
	/// WeixinTips gets only the code 4, not the sprite name.
	/// </summary>
	IEnumerator weixinScreenshot(float waitTime){
		yield return new WaitForSeconds(waitTime);
		maplevewin.WeixinTips(4);
	}

	IEnumerator screenshot(float waitTime){
		yield return new WaitForSeconds(waitTime);
		maplevewin.Tips(4, showSpriteName+".png");
	}

	public void Deatorys(){
		GameObject.Destroy(this.gameObject);
	}

	public void ceshi(){
		
	}
	
}
