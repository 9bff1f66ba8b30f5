/*
 * Handles a popup's buttons. Surebtn charges slot 2's OpenNumber in diamonds, saves PROPS_SECOND
 * as 1, refreshes the PropsBrowse screen and closes the popup; Closebtn and Quxiaobtn only close
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
public class PropsCKinPop : MonoBehaviour {
	//取消按钮
	public  GameObject Surebtn;
	public GameObject Closebtn;
	public GameObject Quxiaobtn;
	//既有的解锁按钮
	public GameObject jiesuo;
	public Text biaoti;
	public Text bt2;
	//选择预设体
	public PropsBrowse browe;
	string choe;
	//当前的道具对象
	public GameObject nowProp;
	// Use this for initialization
	void Start () {
		WelroTro.Data.PlayerData.PropAppearData result = new WelroTro.Data.PlayerData.PropAppearData ();
		result.pupData ("ItemPosOpen");
		
		choe = WelrotroLanguage.GetInstance().GetText("Item_choose_title");//"选择";

	}
	/// <summary>
	/// 弹出界面调用按钮事件
	/// </summary>
	public void ButtonOnClick (GameObject obj)
	{
		//如果选择是道具2，解锁道具2
		if (Surebtn .name.Equals (obj.name)) {
			PropApearData result1 = (PropApearData)WelroTro.Data.PlayerData.PropAppearData.arrlist [1];		
			WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerDiamonds (-result1.OpenNumber);
			WelrotroSave.SetInt ("PROPS_SECOND", 1, true);	

			// browe is looked up on the sibling named "道具背景", replacing any inspector value, so
			// slot 2 updates without rerunning check.
			browe  = gameObject.transform.parent.FindChild ("道具背景").GetComponent<PropsBrowse> ();
			browe.jiesuodiaoyong ();

			DestroyPrefab ();
			
		}
		if (Closebtn.name.Equals (obj.name)) {
			DestroyPrefab ();
		}
		if (Quxiaobtn.name.Equals (obj.name)) {
			DestroyPrefab ();
		}

	}


	/// <summary>
	/// 关闭弹出界面
	/// </summary>
	public void DestroyPrefab ()
	{
		Destroy (gameObject);
	}
}
