/*
 * Drives one prop card on the prop selection screen. Accept binds a prop record, picks the
 * level-locked, diamond-locked or unlocked look and fills the labels, and ButtonOnClick routes
 * clicks on the choose, buy and unlock buttons. Purchase and choice state lives in the
 * PropCkDataList singleton. The up-to-three equipped slots and a slot counter are saved through
 * the WelrotroSave keys PROPS_ONE, PROPS_TWO, PROPS_THREE and PROPS_ONCLICK. Change decides which
 * slot a chosen prop fills, god writes it there, and goover then repaints the opened cards. Popups
 * and the owning PropsCk are reached by walking a fixed number of transform parents up.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.PlayerData;
using LitJson;
using static Debuger;
using UnityEngine.UI;
public class PropsPrefabDialog : MonoBehaviour {
	public Sprite backSprite1;
	public Sprite backSprite2;
	public Sprite backSprite3;
	public GameObject chose;
	public GameObject buy;
	public GameObject prop;
	public GameObject Prefab;
	public GameObject CKprefab;
	public GameObject prefabBuyProp;
	public GameObject prefabDiamod;
	public Text ChoseBtn;
	public Image propimage;
	public GameObject pAgainprefab;
	public GameObject Againprefab;
	public Text text;
	public Text NewText;
	public Text mytext;
	public GameObject qingxuanze;
	public bool Come_cancel;
	/// <summary>
	/// Prop record bound by Accept; Start and the click handlers read its Item_ID and costs, so
	/// Accept has to run before them.
	/// </summary>
	private WelroTro.Data.PlayerData.PropData prodata;
	public Text buyText;
	public GameObject CkBrowe;
	public GameObject T1;
	public GameObject T2;
	public GameObject choseChange;
	public GameObject choseTu;
	public Text ztext4;
	public Text zdiamods;
	public GameObject jiesuo;
	public bool toggle;
	public Text diamodText;
	public Text choseText;
	public Image BjImage;
	public GameObject kuangK;
	private PropsCk CkBroweDialog;
	private PropsCk ck;
	public int z;
	public int i = 1;
	public Text jiage;
	public Text buyP;
	/// <summary>
	/// Entries 2 and 1 of PropAppearData.arrlist, set in Start; ApData.OpenNumber is the level
	/// threshold that Change compares maxLevel against.
	/// </summary>
	private PropApearData ApData;
	private PropApearData apData;
	public GameObject objshow;
	public Animator PropAni;
	public Text jiesuoTextck;
	public Text jie;
	public GameObject diamodObj;
	public GameObject completeObj;
	public Text diamodObjText;
	public Text completeObjText;
	public Sprite jiesuoSp;
	public Sprite gukaSp;
	public bool Come_chose = true;
	public Text BtnText;
	public Sprite jiaobiaoTu1;
	public Sprite jiaobiaoTu2;
	public Sprite jiaobiaoTu3;
	public Image jiebiao;
	public Text jiaobiaoNum;
	public Text PropName;
	public GameObject choseTs;
	
	public GameObject buyGame;
	
	public GameObject jiesuoGame;
	
	public Text jieShuoText;
	public Button lockbtn;
	/// <summary>
	/// Slot counter re-read from PROPS_ONCLICK inside Change right after it is overwritten.
	/// </summary>
	private int bp;
	void Start(){
		PropAppearData showpropdata = new PropAppearData ();
		// objshow is the child named "Image" under the fourth ancestor; ButtonOnClick checks
		// whether it is active to choose between cancel and deselecting.
		objshow = gameObject.transform.parent.parent.parent.parent.FindChild ("Image").gameObject;
		// pupData runs with "ItemPosOpen" before arrlist is indexed, and arrlist must then hold at
		// least three entries.
		showpropdata.pupData ("ItemPosOpen");
		ApData = PropAppearData.arrlist[2]as PropApearData;
		apData = PropAppearData.arrlist[1]as PropApearData;
		// buyNumber reads prodata here, so Accept must have been called between Instantiate and
		// this first frame.
		buyNumber ();
	}
	
	/// <summary>
	/// Applies the selected or unselected look only to props that PropCkDataList reports as open
	/// (1); a choice state other than 0 or 1 leaves the card as it is.
	/// </summary>
	public void Chose_Open(){
		if (PropCkDataList.GetInstance ().CloseOrOpen (prodata.Item_ID) == 1) {
			if (PropCkDataList.GetInstance ().GetChose (prodata.Item_ID)==1) {
				string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
				choseText.text = pppp + "";
				BjImage.sprite = backSprite1;
				choseTu.SetActive (true);
			}
			if(PropCkDataList.GetInstance ().GetChose (prodata.Item_ID)==0){
				string pppp = WelrotroLanguage.GetInstance().GetText("Item_unchoose");
				choseText.text = pppp + "";
				BjImage.sprite = backSprite2;
				choseTu.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Shows the bought count on the corner badge of open props: a count of 0 uses jiaobiaoTu2 and
	/// any other count uses jiaobiaoTu3. Locked props keep the badge that Accept set.
	/// </summary>
	public void buyNumber(){
		if (PropCkDataList.GetInstance ().CloseOrOpen(prodata.Item_ID)==1) {
			jiaobiaoNum.text=PropCkDataList.GetInstance().GetBuyNumber(prodata.Item_ID)+"";
			if (PropCkDataList.GetInstance ().GetBuyNumber (prodata.Item_ID) == 0) {
				jiebiao.sprite = jiaobiaoTu2;
			}else{
				jiebiao.sprite = jiaobiaoTu3;
			}
		}
	}
	
	/// <summary>
	/// Resets only the text and background to the unselected look; choseTu and the stored choice
	/// are not changed.
	/// </summary>
	public void byNumber(){
		BjImage.sprite = backSprite2;
		string pppp = WelrotroLanguage.GetInstance().GetText("Item_unchoose");
		choseText.text = pppp + "";
	}
	
	public void Kaiguan(){
	}
	
	/// <summary>
	/// Opens the buy popup under the fifth ancestor and passes it this card along with prodata.
	/// </summary>
	public void buyProp(){
		GameObject buyprop = Instantiate (prefabBuyProp) as GameObject;
		buyprop.transform.SetParent (transform.parent.parent.parent.parent.parent);
		// SetParent keeps the world position by default, so the local position and scale are reset
		// to centre the popup at its natural size.
		buyprop.transform.localPosition = new Vector3 (0, 0, 0);
		buyprop.transform.localScale = new Vector3 (1, 1, 1);
		BuyPropsPop yanshou = buyprop.GetComponent<BuyPropsPop> ();
		yanshou.Accept (prodata, this);
	}
	
	/// <summary>
	/// Repeats buyNumber's badge refresh from the current bought count.
	/// </summary>
	public void buypropback(){
		if(PropCkDataList.GetInstance().CloseOrOpen(prodata.Item_ID)==1){
			jiaobiaoNum.text=PropCkDataList.GetInstance().GetBuyNumber(prodata.Item_ID)+"";
			if (PropCkDataList.GetInstance ().GetBuyNumber (prodata.Item_ID) == 0) {
				jiebiao.sprite = jiaobiaoTu2;
				}else{
					jiebiao.sprite = jiaobiaoTu3;
				}
		}
	}
	
	
	/// <summary>
	/// Opens the diamond purchase popup with the same placement as buyProp; it receives no prop
	/// data.
	/// </summary>
	public void buyDiamod(){
		GameObject buyDiamod = Instantiate (prefabDiamod) as GameObject;
		buyDiamod.transform.SetParent (transform.parent.parent.parent.parent.parent);
		buyDiamod.transform.localPosition = new Vector3 (0, 0, 0);
		buyDiamod.transform.localScale = new Vector3 (1, 1, 1);
	}
	
	/// <summary>
	/// Calls remove on the PropsCk found on the fifth ancestor.
	/// </summary>
	public void DiaoCk(){
		ck = gameObject.transform.parent.parent.parent.parent.parent.GetComponent<PropsCk> ();
		ck.remove ();
	}
	/// <summary>
	/// Dispatches by comparing obj's name with the names of the choose, buy and unlock buttons, so
	/// those three names must differ.
	/// </summary>
	public void ButtonOnClick(GameObject obj){
		if (choseChange.name.Equals(obj.name)) {
			// Choosing a prop with zero bought opens the buy popup instead. Otherwise an unticked
			// card goes to Change, and a ticked card goes to cancel while objshow is active or is
			// deselected.
			if(PropCkDataList.GetInstance().GetBuyNumber(prodata.Item_ID)==0){
				buyProp();
			}else if (!choseTu.activeInHierarchy) {
				Change ();
			} else if (choseTu.activeInHierarchy&&objshow.activeInHierarchy) {
				cancel ();
			} else if (choseTu.activeInHierarchy) {
				if (PropCkDataList.GetInstance ().GetChose (prodata.Item_ID)== 1) {
					// Deselecting also clears whichever saved slot holds this ID, checked in the
					// order one, two, three, and calls DiaoCk; a prop found in no slot only
					// triggers the repaint.
					PropCkDataList.GetInstance ().RemoveChose (prodata.Item_ID);
					if (prodata.Item_ID == WelrotroSave.GetInt ("PROPS_ONE")) {
						WelrotroSave.SetInt ("PROPS_ONE", 0);
						DiaoCk ();
						goover ();
					} else if (prodata.Item_ID == WelrotroSave.GetInt ("PROPS_TWO")) {
						WelrotroSave.SetInt ("PROPS_TWO", 0);
						DiaoCk ();
						goover ();
					} else if (prodata.Item_ID == WelrotroSave.GetInt ("PROPS_THREE")) {
						WelrotroSave.SetInt ("PROPS_THREE", 0);
						DiaoCk ();
						goover ();
					} else {
						goover ();
					}
				} else {
					// A ticked card whose stored choice is not 1 is handed to cancel.
					cancel ();
				}
			}
		} else if (buyGame.name.Equals (obj.name)) {
			// Affordability check: with 30 diamonds and a cost of 50 the difference is -20, so the
			// diamond shop opens and nothing is spent.
			if(PlayerInfo.instance.playerData.playerDiamonds-prodata.Item_Cost_Diamond<0){
				buyDiamod();
				return;
			}
			// The purchase is recorded through SetBuyNumber and the new count is shown before
			// diamonds are deducted by adding the negated cost.
			PropAni.Play ("PropNow");
			PropCkDataList.GetInstance().SetBuyNumber(prodata.Item_ID);
			jiaobiaoNum.text=PropCkDataList.GetInstance().GetBuyNumber(prodata.Item_ID)+"";
			PlayerInfo.instance.playerData.addPlayerDiamonds (-prodata.Item_Cost_Diamond);
			if (PropCkDataList.GetInstance ().GetBuyNumber (prodata.Item_ID) != 0) {
				jiebiao.sprite = jiaobiaoTu3;
			}
			
		}else if(jiesuoGame.name.Equals(obj.name)){
			// Unlocking uses the same check against Item_Unlock_Diamond.
			if(PlayerInfo.instance.playerData.playerDiamonds-prodata.Item_Unlock_Diamond<0){
				buyDiamod();
				return;
			}
			// After OpenProp the card switches to the unlocked, unselected look. The buy button is
			// shown, the unlock button hidden and the badge emptied, and the price label changes
			// from the unlock cost to the buy cost.
			PropCkDataList.GetInstance().OpenProp(prodata.Item_ID);
			string pppp = WelrotroLanguage.GetInstance().GetText("Item_unchoose");
			choseText.text = pppp + "";
			BjImage.sprite = backSprite2;
			buyGame.SetActive(true);
			jiesuoGame.SetActive(false);
			choseTs.SetActive (true);
			choseTu.SetActive (false);
			buyText.text=PropCkDataList.GetInstance().GetBuyNumber(prodata.Item_ID)+"";
			PlayerInfo.instance.playerData.addPlayerDiamonds (-prodata.Item_Unlock_Diamond);
			jiebiao.sprite = jiaobiaoTu2;
			diamodObjText.text=prodata.Item_Cost_Diamond+"";
		}
	}
	
	/// <summary>
	/// Passes prodata to gogo on the PropsCk of the fifth ancestor.
	/// </summary>
	public void cancel(){
		CkBroweDialog = gameObject.transform.parent.parent.parent.parent.parent.GetComponent<PropsCk>();
		CkBroweDialog.gogo(prodata);
	}
	
	public void Accept(WelroTro.Data.PlayerData.PropData data){
		prodata = data;
		PropName.text = WelrotroLanguage.GetInstance ().GetText (prodata.Item_Name);
		string dd = WelrotroLanguage.GetInstance().GetText("Item_buy");
		BtnText.text = dd;
		string sss = WelrotroLanguage.GetInstance().GetText("Item_unlock");
		jieShuoText.text = sss;
		// Auto-unlocks a still-closed prop once maxLevel reaches Item_Unlock_Level, but only when
		// unlocking costs no diamonds.
		if (PlayerInfo.instance.playerData.maxLevel >= prodata.Item_Unlock_Level && PropCkDataList.GetInstance().CloseOrOpen(prodata.Item_ID)==0&&prodata.Item_Unlock_Diamond <=0) {
			PropCkDataList.GetInstance().OpenProp(prodata.Item_ID);
		}
		
		if (PropCkDataList.GetInstance ().CloseOrOpen (prodata.Item_ID) == 0) {
			// Level lock: disables the buy and unlock buttons, swaps the unlock image to gukaSp
			// and shows tip_1 + level + tip_2. For example, level 12 gives the tip_1 text, then
			// 12, then the tip_2 text.
			if (prodata.Item_Unlock_Level > 0 && PlayerInfo.instance.playerData.maxLevel < prodata.Item_Unlock_Level) {
				BjImage.sprite=backSprite3;
				string DDDD = WelrotroLanguage.GetInstance().GetText("Item_lock");
				choseText.text = DDDD;
				diamodObj.SetActive(false);
				completeObj.SetActive(true);
				string aaa = WelrotroLanguage.GetInstance().GetText("Item_level_finish_tip_1");
				string bbb = WelrotroLanguage.GetInstance().GetText("Item_level_finish_tip_2");
				completeObjText.text=aaa+prodata.Item_Unlock_Level+bbb;
				Button qiehuan = buy.GetComponent<Button> ();
				qiehuan.enabled =false;
				lockbtn.enabled = false;
				Image jiesuoSprite = jiesuoGame.GetComponent<Image>();
				jiesuoSprite.sprite = gukaSp;
				BtnText.text="";
				propimage.sprite = WelrotroSprite.LoadSprite("Props_Icon_"+prodata.Item_ID,"PublicTexture");
				
				jiebiao.sprite = jiaobiaoTu1;
				jiaobiaoNum.text = "";
				choseTs.SetActive (false);
				Chose_Open();
				propimage.SetNativeSize();
				return;
			} else if (prodata.Item_Unlock_Diamond > 0) {
				string DDDD = WelrotroLanguage.GetInstance().GetText("Item_lock");
				choseText.text =DDDD;
				BjImage.sprite=backSprite3;
				diamodObjText.text=prodata.Item_Unlock_Diamond+"";
				Image qiehuan = buy.GetComponent<Image> ();
				string DDDE = WelrotroLanguage.GetInstance().GetText("Item_unlock");
				buyGame.SetActive(false);
				
				jiebiao.sprite = jiaobiaoTu1;
				jiaobiaoNum.text = "";
				propimage.sprite = WelrotroSprite.LoadSprite("Props_Icon_"+prodata.Item_ID,"PublicTexture");
				Chose_Open();
				choseTs.SetActive (false);
				propimage.SetNativeSize();
				return;
			}
		}
		// Reached by open props and by closed props that match neither lock branch; hides the
		// unlock button and shows the buy price.
		jiesuoGame.SetActive(false);
		propImage ();
		Chose_Open ();
	}
	
	public void Describe(){
	}
	
	public void propImage(){
		// Loads the icon named after Item_ID from PublicTexture and shows the buy cost;
		// SetNativeSize resizes the image to fit the new sprite.
		propimage.sprite=WelrotroSprite.LoadSprite("Props_Icon_"+prodata.Item_ID,"PublicTexture");
		diamodObjText.text=prodata.Item_Cost_Diamond+"";
		propimage.SetNativeSize ();
	}
	
	public void goover(){
		// Repaints the tick state of each opened card. It pairs PropCkList and CreateProps.poplist
		// by index, so both lists must be in the same order and poplist must be at least as long.
		// Child objects are found by fixed names under each card.
		for (int a=0; a<PropCkDataList.GetInstance().PropCkList.Count; a++) {
			PropCkData ckdata=(PropCkData)PropCkDataList.GetInstance().PropCkList[a];
			GameObject prefab=CreateProps.poplist[a]as GameObject;
			if(PropCkDataList.GetInstance().CloseOrOpen(ckdata.ItemID)==1){
				Text t = prefab.transform.FindChild ("状态一").FindChild ("提示").GetComponent<Text>();
				GameObject xuankuang=prefab.transform.FindChild ("状态一").FindChild ("复选框背景").FindChild("选").gameObject;
				Image bj = prefab.transform.FindChild ("状态一").FindChild ("背景").GetComponent<Image>();
				if(ckdata.Chose==1){
					string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
					t.text = pppp + "";
					bj.sprite = backSprite1;
					xuankuang.SetActive(true);
				}
				if(ckdata.Chose==0){
					string pppp = WelrotroLanguage.GetInstance().GetText("Item_unchoose");
					t.text = pppp + "";
					bj.sprite = backSprite2;
					xuankuang.SetActive(false);
				}
			}
		}
	}
	
	public void chenk(){
		if(Come_chose){
			return;
		}
	}
	
	/// <summary>
	/// Picks a slot for a newly chosen prop from the saved counter PROPS_ONCLICK (counter values 1
	/// to 3 map to imagelist index 0 to 2 in god), the filled state of the three slot keys, the
	/// PROPS_SECOND flag and maxLevel against ApData.OpenNumber. Placing branches call god and then
	/// goover; branches that cannot place the prop step the counter back and hand the prop to
	/// PropsCk.BackAppect and xiaoguo. Any other counter value ends with only the increment saved.
	/// </summary>
	public void Change(){
		// The counter restarts at 0 when it is 0 or when slot one is empty, so the increment below
		// makes it 1. Example: PROPS_ONE = 0 with counter 2 gives counter 1, and the prop goes to
		// imagelist[0].
		if (WelrotroSave.GetInt ("PROPS_ONCLICK") == 0) {
			i=0;
			WelrotroSave.SetInt("PROPS_ONCLICK",0);
		}
		if (WelrotroSave.GetInt ("PROPS_ONE") == 0) {
			i=0;
			WelrotroSave.SetInt("PROPS_ONCLICK",0);
		}
		int pdata=WelrotroSave.GetInt("PROPS_ONCLICK");
		pdata++;
		WelrotroSave.SetInt("PROPS_ONCLICK",pdata);
		int ASD=WelrotroSave.GetInt("PROPS_ONCLICK");
		// A counter of 1 after the increment fills imagelist[0].
		if(ASD==1){
			string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
			choseText.text = pppp + "";
			BjImage.sprite = backSprite1;
			choseTu.SetActive (true);
			PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
			god();
			goover();
			return;
		}
		
		// Slot one filled, slot two empty and PROPS_SECOND set: the counter is forced to 2 and the
		// prop fills imagelist[1]. This block and the next differ only in their check on slot
		// three.
		if (WelrotroSave.GetInt ("PROPS_ONE") != 0 && WelrotroSave.GetInt ("PROPS_TWO") == 0 && WelrotroSave.GetInt ("PROPS_THREE") != 0&&WelrotroSave.GetInt ("PROPS_SECOND")!=0) {
			ASD=2;
			WelrotroSave.SetInt("PROPS_ONCLICK",ASD);
			bp=WelrotroSave.GetInt("PROPS_ONCLICK");
			if(bp==2 && WelrotroSave.GetInt("PROPS_TWO")==0)
			{
				string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
				choseText.text = pppp + "";
				BjImage.sprite = backSprite1;
				choseTu.SetActive (true);
				PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
				god();
				goover();
				return;
			}
		}
		
		
		if (WelrotroSave.GetInt ("PROPS_ONE") != 0 && WelrotroSave.GetInt ("PROPS_TWO") == 0 && WelrotroSave.GetInt ("PROPS_THREE") == 0&&WelrotroSave.GetInt ("PROPS_SECOND")!=0) {
			ASD=2;
			WelrotroSave.SetInt("PROPS_ONCLICK",ASD);
			bp=WelrotroSave.GetInt("PROPS_ONCLICK");
			if(bp==2 && WelrotroSave.GetInt("PROPS_TWO")==0)
			{
				string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
				choseText.text = pppp + "";
				BjImage.sprite = backSprite1;
				choseTu.SetActive (true);
				PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
				god();
				goover();
				return;
			}
		}

		
		// Third slot: needs slot three empty, PROPS_SECOND equal to 1 and maxLevel strictly above
		// OpenNumber. It places the prop only while slot two is empty; otherwise control falls
		// through with the counter left at 3.
		if (WelrotroSave.GetInt ("PROPS_THREE") == 0 && PlayerInfo.instance.playerData.maxLevel > ApData.OpenNumber&&WelrotroSave.GetInt ("PROPS_SECOND") == 1 ) {
			ASD=3;
			WelrotroSave.SetInt("PROPS_ONCLICK",ASD);
			bp=WelrotroSave.GetInt("PROPS_ONCLICK");
			if(bp==3 && WelrotroSave.GetInt("PROPS_TWO")==0)
			{
				string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
				choseText.text = pppp + "";
				BjImage.sprite = backSprite1;
				choseTu.SetActive (true);
				PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
				god();
				goover();
				return;
			}
		}
		
		// With PROPS_SECOND set and slot three filled, the counter becomes 2 and an empty slot two
		// takes the prop; if slot two is filled, control falls through.
		if (WelrotroSave.GetInt ("PROPS_SECOND") != 0 && WelrotroSave.GetInt ("PROPS_THREE") != 0) {
			ASD=2;
			WelrotroSave.SetInt("PROPS_ONCLICK",ASD);
			bp=WelrotroSave.GetInt("PROPS_ONCLICK");
			if(bp==2 && WelrotroSave.GetInt("PROPS_TWO")==0)
			{
				string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
				choseText.text = pppp + "";
				BjImage.sprite = backSprite1;
				choseTu.SetActive (true);
				PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
				god();
				goover();
				return;
			}
		}
		
		// With PROPS_SECOND at 0 and maxLevel above OpenNumber, the third slot is the target. If
		// that slot is already filled, the counter drops to 2 and PropsCk.BackAppect receives the
		// prop instead.
		if (WelrotroSave.GetInt ("PROPS_SECOND") == 0 && PlayerInfo.instance.playerData.maxLevel > ApData.OpenNumber) {
			ASD=3;
			WelrotroSave.SetInt("PROPS_ONCLICK",ASD);
			bp=WelrotroSave.GetInt("PROPS_ONCLICK");
			if(bp==3)
			{
				if(WelrotroSave.GetInt("PROPS_THREE")!=0)
				{
					WelrotroSave.SetInt("PROPS_ONCLICK",bp-1);
					ck = gameObject.transform.parent.parent.parent.parent.parent.GetComponent<PropsCk>();
					ck.BackAppect(prodata,gameObject);
					ck.xiaoguo();
					goover();
					return;
				}
				string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
				choseText.text = pppp + "";
				BjImage.sprite = backSprite1;
				choseTu.SetActive (true);
				PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
				god();
				goover();
				return;
			}
		}
		
		// A counter of 4, past the three slots, is stepped back to 3 and the prop goes to
		// BackAppect.
		if (ASD == 4) {
			WelrotroSave.SetInt("PROPS_ONCLICK",ASD - 1);
			ck = gameObject.transform.parent.parent.parent.parent.parent.GetComponent<PropsCk>();
			ck.BackAppect(prodata,gameObject);
			ck.xiaoguo();
			goover();
			return;
		}
		// Slots two and three both filled: the prop goes to BackAppect without changing the
		// counter.
		if (WelrotroSave.GetInt ("PROPS_TWO") != 0 && WelrotroSave.GetInt ("PROPS_THREE") != 0) {
			ck = gameObject.transform.parent.parent.parent.parent.parent.GetComponent<PropsCk>();
			ck.BackAppect(prodata,gameObject);
			ck.xiaoguo();
			goover();
			return;
		}
		// Slot three empty but maxLevel below OpenNumber: the counter steps back to 1 and the prop
		// goes to BackAppect.
		if (ASD == 2 && WelrotroSave.GetInt ("PROPS_ONE") != 0 && WelrotroSave.GetInt ("PROPS_SECOND") != 0 && WelrotroSave.GetInt ("PROPS_TWO") != 0 && WelrotroSave.GetInt ("PROPS_THREE") == 0 && PlayerInfo.instance.playerData.maxLevel < ApData.OpenNumber) {
			WelrotroSave.SetInt("PROPS_ONCLICK",ASD-1);
			ck = gameObject.transform.parent.parent.parent.parent.parent.GetComponent<PropsCk>();
			ck.BackAppect(prodata,gameObject);
			ck.xiaoguo();
			goover();
			return;
		}
		// When PROPS_SECOND is not 1, the prop in slot one is unchosen and replaced, because god
		// then writes into imagelist[0]; otherwise the prop fills imagelist[1].
		if (ASD == 2) {
			if(WelrotroSave.GetInt ("PROPS_SECOND")!=1){
				WelrotroSave.SetInt("PROPS_ONCLICK",ASD-1);
				PropCkDataList.GetInstance().RemoveChose(WelrotroSave.GetInt ("PROPS_ONE"));
				string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
				choseText.text = pppp + "";
				BjImage.sprite = backSprite1;
				choseTu.SetActive (true);
				PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
				god();
				goover();
				return;
			}
			string qqqq = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
			choseText.text = qqqq + "";
			BjImage.sprite = backSprite1;
			choseTu.SetActive (true);
			PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
			god();
			goover();
			return;
		}
		
		// With counter 3, a maxLevel below OpenNumber steps the counter back to 2 and uses
		// BackAppect. Any other level, including one equal to OpenNumber that failed the > checks
		// above, fills imagelist[2].
		if (ASD == 3) {
			if(PlayerInfo.instance.playerData.maxLevel < ApData.OpenNumber){
				WelrotroSave.SetInt("PROPS_ONCLICK",ASD-1);
				ck = gameObject.transform.parent.parent.parent.parent.parent.GetComponent<PropsCk>();
				ck.BackAppect(prodata,gameObject);
				ck.xiaoguo();
				goover();
				return;
			}
			string pppp = WelrotroLanguage.GetInstance().GetText("Item_choose_select");
			choseText.text = pppp + "";
			BjImage.sprite = backSprite1;
			choseTu.SetActive (true);
			PropCkDataList.GetInstance().SetChose(prodata.Item_ID);
			god();
			goover();
			return;
		}
	}
	
	public void god(){
		// Shows the image at PropsCk.imagelist[PROPS_ONCLICK - 1], so the counter must be 1 or
		// more; for example, counter 2 picks imagelist[1]. The image's name decides which slot key
		// stores Item_ID, its sibling label gets the prop name, and the image takes the prop icon.
		GameObject cccc=PropsCk.imagelist[WelrotroSave.GetInt("PROPS_ONCLICK")-1]as GameObject;
		cccc.SetActive (true);
		Image aaa=cccc.GetComponent<Image>();
		if (aaa.name.Equals ("道具一")) {
			WelrotroSave.SetInt("PROPS_ONE",prodata.Item_ID);
			Text pp=aaa.transform.parent.FindChild("当前道具").FindChild("Text").GetComponent<Text>();
			pp.text=WelrotroLanguage.GetInstance().GetText(prodata.Item_Name);
			
		}
		if (aaa.name.Equals ("道具二")) {
			WelrotroSave.SetInt("PROPS_TWO",prodata.Item_ID);
			Text pp=aaa.transform.parent.FindChild("当前道具").FindChild("Text").GetComponent<Text>();
			pp.text=WelrotroLanguage.GetInstance().GetText(prodata.Item_Name);
		}
		if (aaa.name.Equals ("道具三")) {
			WelrotroSave.SetInt("PROPS_THREE",prodata.Item_ID);
			Text pp=aaa.transform.parent.FindChild("当前道具").FindChild("Text").GetComponent<Text>();
			pp.text=WelrotroLanguage.GetInstance().GetText(prodata.Item_Name);
		}
		aaa.sprite=WelrotroSprite.LoadSprite("Props_Icon_"+prodata.Item_ID,"PublicTexture");
	}
}
