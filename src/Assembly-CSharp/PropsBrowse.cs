/*
 * Drives three prop slots on a props screen. Start loads the localized strings and caches two
 * PropApearData entries. Slot 2 opens by paying diamonds and slot 3 by reaching a level. check()
 * sets each slot's locked or open look from saved keys and maxLevel, then fills saved choices
 * through checksave and diaoyong. Clicks either open a selection popup (go) or pay to unlock slot
 * 2 (go1).
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;
using PropData = WelroTro.Data.PlayerData.PropData;
using PropDataList = WelroTro.Data.PlayerData.PropDataList;
public class PropsBrowse : MonoBehaviour
{

	public GameObject prefabs;
	public GameObject surePrefabs;
	//解锁按钮
	public GameObject Btn1;
	public GameObject Btn2;
	public GameObject Btn3;
	//选择按钮
	public GameObject ChoBtn1;
	public GameObject ChoBtn2;
	public GameObject ChoBtn3;
	//选择后字
	public Text bt1;
	public Text bt2;
	public Text bt3;
	//选择图片
	public GameObject image1;
	public GameObject image2;
	public GameObject image3;
	public GameObject qingxuanze;
	private Button B1;
	private Button B2;
	private Button B3;
	//解锁按钮点击事件
	public GameObject jiesuoBtn;
	public GameObject jiesuo;
    //弹出界面取消按钮
	public GameObject Dangqin2;
	public GameObject Dangqin3;

	public Button bb1;
	public Button bb2;
	public Button bb3;
	string choe;

	PropApearData ApData;
	PropApearData aand;
	public GameObject ChoseK1;
	public GameObject ChoseK2;
	public static ArrayList imaglist = new ArrayList ();

	public Text btnChoseText1;
	public Text btnChoseText2;
	public Text JiesuoText2;
	public Text unLockText3 ;
	string btntext1;
	string qin;
	string hou;
	string unlock;

	string unchose;

	public Text Pronamewo;
	//选择按钮变化
	public GameObject chosebtn2;
	public GameObject jiesuobtn2;

	//控制钻石是否消失
	public GameObject DiamodImage;

	public Text Text2;
	public Text Text3;

	//声明btn3需要改变的内容
	public Image btn3image;
	public Text btn3text;
	public Sprite btn4sprite;
	public Sprite lucksprite;

	public Text PronameOne;
	public GameObject PronameTwo;
	public  Text PronameThree;
	public GameObject choseb2;
	//图片变换
	public GameObject one;
	public GameObject two;

	// Use this for initialization
	void Start ()
	{	
		B1 = Btn1.GetComponent<Button> ();
		B2 = Btn2.GetComponent<Button> ();
		B3 = Btn3.GetComponent<Button> ();

		choe = WelrotroLanguage.GetInstance().GetText("Item_choose_title");//"选择";

		//获取道具位置显示

		WelroTro.Data.PlayerData.PropAppearData OPen = new WelroTro.Data.PlayerData.PropAppearData ();
		OPen.pupData ("ItemPosOpen");


		btntext1 = WelrotroLanguage.GetInstance().GetText("Item_prophome_choose");//"选择";
		qin=WelrotroLanguage.GetInstance().GetText("Item_level_finish_tip_1");
		hou = WelrotroLanguage.GetInstance().GetText("Item_level_finish_tip_2");
		unlock = WelrotroLanguage.GetInstance().GetText("Item_lock");//"解锁：";
				btnChoseText1.text = btntext1;
				btnChoseText2.text = btntext1;
				string unlock1 = WelrotroLanguage.GetInstance().GetText("Item_unlock");//"解锁";
				unchose = WelrotroLanguage.GetInstance().GetText("Item_unchoose");//"未选";
				JiesuoText2.text = unlock1;

				// ApData (entry 2) holds slot 3's level requirement and aand (entry 1) slot 2's
				// diamond cost; both must be set before check and go2 read them.
				ApData = (PropApearData)WelroTro.Data.PlayerData.PropAppearData.arrlist [2];

		aand = (PropApearData)WelroTro.Data.PlayerData.PropAppearData.arrlist [1];

		check ();	

		go2 ();
	}
	/// <summary>  
	/// 调用解锁后状态
	/// </summary> 
	public void jiesuodiaoyong(){
		// Puts slot 2 into its open look in place, as check's open branch does, so callers that
		// have just paid need not rerun check.
		image2.SetActive (false);
		jiesuobtn2.SetActive (false);
		chosebtn2.SetActive (true);
		PronameTwo.SetActive (false);
		Pronamewo.gameObject.SetActive (true);
		Pronamewo.text = unchose;
		Text2.fontSize = 20;
		bb2.enabled = true;
		B2.enabled  = true;
		DiamodImage.SetActive (false);
	}
	/// <summary>  
	/// 登录游戏初始化判断道具可见度
	/// </summary> 
	public void appear (int level)
	{
	
		ShowPropData result = new ShowPropData ();
		result.pupData ("ItemShowLevel");
		// The slot group shows only when level reaches the ItemShowLevel threshold; with a
		// threshold of 5, level 4 hides it.
		if (level >= result.appear) {
			gameObject.SetActive(true);
		} else {
			
			gameObject.SetActive(false);
			return;
		}
	
	}





	/// <summary>  
	/// 检查是否解锁
	/// </summary> 
	public void check ()
	{

		// The static list is cleared before filling so repeat calls don't grow it; its order gives
		// the slot index 0 to 2 that diaoyong uses.
		imaglist.Clear ();
		imaglist.Add (image1);
		imaglist.Add (image2);
		imaglist.Add (image3);
	
		// checktext writes default texts first, and the branches below may overwrite them.
		checktext ();
		//如果道具1开启播放道具1的图片进入已选择状态


		if (WelrotroSave.GetInt ("PROPS_ONE") == 0) {
			
			image1.SetActive (false);
		} else {
		
			image1.SetActive (true);
		}

		// A PROPS_SECOND value of 1 marks slot 2 as open; otherwise it gets the lock sprite and
		// disabled buttons, and Text2 shows the diamond cost.
		if (WelrotroSave.GetInt ("PROPS_SECOND") == 1) {

				jiesuobtn2.SetActive (false);
				chosebtn2.SetActive (true);
				DiamodImage.SetActive (false);
				image2.SetActive (false);
				bb2.enabled = true;
				B2.enabled = true;
				PronameTwo.SetActive (false);
				Pronamewo.gameObject.SetActive (true);
				Pronamewo.text = unchose;
			} else {
				jiesuobtn2.SetActive (true);
				chosebtn2.SetActive (false);
				bb2.enabled = false;
				Image mm = image2.GetComponent<Image> ();
				mm.sprite = lucksprite;
				
				B2.enabled = false;
				Text2.text = aand.OpenNumber + "";
				Text2.fontSize = 30;
				

		
		}

			
	
	
		// Slot 3 opens by level, not payment: with NeedConditions 10 and maxLevel 8 it stays
		// locked and Text3 reads qin + "10" + hou.
		if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel >= ApData.NeedConditions) {
			B3.enabled = true;
			bb3.enabled = true;
			btn3image.sprite = btn4sprite;
			image3.SetActive (false);
			PronameThree.text = unchose;
			Text3.fontSize = 20;
			btn3text.text = btntext1;
		} else {
			B3.enabled = false;
			bb3.enabled = false;
			Image cc = image3.GetComponent<Image> ();
			cc.sprite = lucksprite;
			btn3text.text = unlock;
			Text3.text = qin + ApData.NeedConditions + hou;
		
		}

		//如果存储数据不为0将所有已选中的道具存储到相应的位置上
		checksave ();
	
	}
	/// <summary>
	/// 存储文本显示
	/// </summary>
	public void checksave ()
	{

		// PROPS_ONE, PROPS_TWO and PROPS_THREE hold the chosen prop id for each slot, with 0
		// meaning none; a non-zero id goes to diaoyong with the slot index.
		if (WelrotroSave.GetInt ("PROPS_ONE") != 0) {
			int id = 0;
			int now = WelrotroSave.GetInt ("PROPS_ONE");
		
			this.diaoyong (id , now);
		
		} else {
		
	
		
		}



		if (WelrotroSave.GetInt ("PROPS_TWO") != 0) {
			int id = 1;
			int now = WelrotroSave.GetInt ("PROPS_TWO");
		
			// check hides image2 and image3 when those slots are open, so a saved choice turns
			// them back on.
			image2.SetActive (true);
			diaoyong (id, now);
		} else {
		
		
		
		}




		if (WelrotroSave.GetInt ("PROPS_THREE")!= 0) {

			int id = 2;
			int now = WelrotroSave.GetInt ("PROPS_THREE");
			image3.SetActive (true);
			diaoyong(id , now);
		} else {
			
		}
		


	}
	/// <summary>  
	/// 调用道具图片替换图片和名称存储值
	/// </summary> 
	public void diaoyong (int i , int id)
	{
		// i is the slot index into imaglist and id the prop id; the icon sprite name is built from
		// the id, e.g. 3 gives "Props_Icon_3", and the name is the localized Item_Name.
		GameObject one = imaglist [i] as GameObject;
		Image gry = one.GetComponent<Image> ();


	

		PropData proData = PropDataList.GetInstance().GetPropdata (id);
		
		gry.sprite = WelrotroSprite.LoadSprite ("Props_Icon_" + id, "PublicTexture");
		if (i == 0) {
			PronameOne.text = WelrotroLanguage.GetInstance().GetText(proData.Item_Name);
			
		}
		if (i == 1) {
			// Slot 2 shows its name in Pronamewo and hides PronameTwo.
			PronameTwo.SetActive (false);
			Pronamewo.gameObject.SetActive (true);
			Pronamewo.text = WelrotroLanguage.GetInstance().GetText(proData.Item_Name);

		}
		if (i == 2) {
			PronameThree.text = WelrotroLanguage.GetInstance().GetText(proData.Item_Name);
			
			
		}

	}
		/// <summary>  
	/// 检查文本内容
	/// </summary>  
	public void checktext ()
	{
		PronameOne.text = unchose;
		PropApearData result = (PropApearData)WelroTro.Data.PlayerData.PropAppearData.arrlist [2];
		// This default for Text3 is replaced by check's locked branch when slot 3 is locked.
		Text3.text = qin + ApData.OpenNumber + hou;

	}

	//点击事件
	public void ButtonOnClick (GameObject obj)
	{
		
		// Every listed button except jiesuoBtn opens the popup through go; the first match
		// returns.
		if (Btn1.name.Equals (obj.name)) {
			go ();
			return;
		
		}
		if (Btn2.name.Equals (obj.name)) {
			go ();
			return;
			
		}
		if (Btn3.name.Equals (obj.name)) {
			go ();
			return;
			
		}
		if (jiesuoBtn.name.Equals (obj.name)) {
				go1 ();
				return;

		}
		if (ChoBtn1.name.Equals (obj.name)) {
			go ();
			return;
			
		}
		if (ChoBtn2.name.Equals (obj.name)) {
			go ();
			return;
			
		}
		if (ChoBtn3.name.Equals (obj.name)) {
			go ();
			return;
			
		}
		if (choseb2.name.Equals (obj.name)) {
			go ();
			return;

		}
	
	}
	                      
	//调用已解锁弹出界面
	public void go ()
	{
		// The popup goes under the grandparent, at the local origin and unit scale; then the child
		// named "NewCheckpointDialogPrefabs(Clone)" under that same parent is hidden.
		GameObject cube = Instantiate (prefabs, transform.position, Quaternion.identity) as GameObject;
		cube.transform.SetParent (transform.parent.parent);
		cube.transform.localPosition = new Vector3 (0, 0, 0);
		cube.transform.localScale = new Vector3 (1, 1, 1);
		//将之前未解锁的弹出界隐藏
		GameObject gg = cube.transform.parent.FindChild ("NewCheckpointDialogPrefabs(Clone)").gameObject;
		gg.SetActive (false);

}

	public void go1 ()
	{
		// With 40 diamonds and a cost of 50 the result is -10, so the surePrefabs popup opens;
		// otherwise the cost is charged, PROPS_SECOND is saved as 1 and slot 2 refreshes.
		if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerDiamonds - aand.OpenNumber < 0) {
			GameObject cube = Instantiate (surePrefabs, transform.position, Quaternion.identity) as GameObject;
			cube.transform.SetParent (transform.parent);
			cube.transform.localPosition = new Vector3 (0, 0, 0);
			cube.transform.localScale = new Vector3 (1, 1, 1);
		

		} else {
			
			PropApearData result = (PropApearData)WelroTro.Data.PlayerData.PropAppearData.arrlist [1];		
			WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerDiamonds (-result.OpenNumber);
			WelrotroSave.SetInt ("PROPS_SECOND", 1, true);
			jiesuodiaoyong ();

		}

		
		
	}

	public void go2 ()
	{
	
		// Only while slot 2 is locked and slot 3 is open by level, this moves ChoseK1 and one to x
		// 98 and 95, moves ChoseK2 and two to x 0, and saves PROPS_CHANGE as 1.
		if( WelrotroSave.GetInt ("PROPS_SECOND") != 1){
			if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel >= ApData.NeedConditions) {


			ChoseK1.transform.localPosition = new Vector3 (98, 28, 0);
			one.transform.localPosition = new Vector3 (95, -50, 0);
			ChoseK2.transform.localPosition = new Vector3 (0, 28, 0);
				two.transform.localPosition = new Vector3 (0, -50, 0);

				WelrotroSave.SetInt ("PROPS_CHANGE", 1, true);
			}
		}
	
	}
}
