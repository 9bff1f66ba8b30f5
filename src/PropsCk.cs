/*
 * Runs the item-selection dialog, which has three slots. Each slot holds an item ID saved under
 * PROPS_ONE, PROPS_TWO or PROPS_THREE, and 0 means the slot is empty. Start reads the unlock
 * table, fills the slot images from the saved IDs, sets the lock visuals and disables the slot
 * buttons. A list entry passes its data in through BackAppect, and a slot button then applies it
 * through judge, ok and paixu. Slot two opens when PROPS_SECOND is 1, which is set by a diamond
 * purchase, and slot three opens by the player's max level.
 */
using UnityEngine;
using System.Collections;
using System;

public class PropsCk : MonoBehaviour {
	public Sprite bj1;       //背景1
    public Sprite bj2;       //背景2
	public Sprite bj3;       // 背景3
    public Sprite bj4;       //背景4

	public GameObject Remind; //提示框
	public GameObject CloseBtn;  //关闭按
	public GameObject jiesuo; //  解锁
	public GameObject jiesuoBtn; //解锁按钮
	public GameObject surePrefabs; //确认预制体
	public GameObject zhandouBrowe; //战斗预览

	public GameObject zdBtn;//战斗按钮
	public GameObject PropBtn1;//道具按钮1
	public GameObject PropBtn2;//道具按钮2
	public GameObject PropBtn3;//道具按钮3

	public ArrayList proplist;  //道具集合
	public GameObject tx1; //特效1
	public GameObject tx2;//特效2
	public GameObject tx3;//特效3
	public GameObject prefabs;  //区域1预制体
	public WelroTro.Data.PlayerData.PropData data;  //初始化道具时用到的
	public WelroTro.Data.PlayerData.PropData pData;
	public WelroTro.Data.PlayerData.PropData prodata;
	public UnityEngine.UI.ScrollRect view;  // 滚动框
	public GameObject Vew;  //滚动框
	public UnityEngine.UI.Button B3;  //解锁按钮3
	
	public GameObject imag1; //图片1
	public GameObject imag2; //图片2
	public GameObject imag3; //图片3
	public UnityEngine.UI.Image image1; //前一角色图片1
	public UnityEngine.UI.Image image2; //前一角色图片2
	public UnityEngine.UI.Image image3; //前一角色图片3
	 
	/// <summary>
	/// Static, so it outlives each dialog instance. Start appends the three slot images and gub
	/// clears them. diaoyong reads it by slot index 0 to 2, so the order imag1, imag2, imag3 must
	/// not change.
	/// </summary>
	public static ArrayList imagelist = new ArrayList(); //前一角色图片集合
	/// <summary>
	/// Static list of the list entries that CheckProp instantiated, one per item. It is emptied at
	/// the start of every CheckProp call.
	/// </summary>
	public static ArrayList propList = new ArrayList(); //道具信息集合
	 
	public UnityEngine.UI.Button b1;         //按钮1
	public UnityEngine.UI.Button b2;         //按钮2
	public UnityEngine.UI.Button b3;         //按钮3
	public UnityEngine.UI.Button jieShuo;    //详情
	public UnityEngine.UI.Image bjTu;    //传递出来的Image part
	public GameObject plane;              //Prefab 父物体
	public GameObject qingxuanze;         //未选中Prefab
	public GameObject propsPrefabDialog;  //角色详情界面脚本对象中的Prefab Object
    public UnityEngine.UI.Text chosetext;       //传递出来的提示框的text
    public UnityEngine.UI.Text choseNewText;    //未选择文本
	public GameObject expectPrefab;       //未获取 Prefab
	public GameObject PM1;
	public GameObject PM2;
	public GameObject PM3;
	public GameObject HuaDong;
	
	public UnityEngine.UI.GridLayoutGroup group; //排序
	public UnityEngine.UI.Text Bt;               //标题文本
	public UnityEngine.UI.Text TxText;           //条件文字条文
	private string choe;                 //选择文本
    public GameObject Dangqian2;           //当前
	/// <summary>
	/// Entry 2 of the loaded appear table. Its NeedConditions is the max-level threshold used by
	/// Check, pailie, gogo and checktext. Its OpenNumber is the level threshold used by paixu,
	/// kitte and remove.
	/// </summary>
	private PropApearData ApData;            //解锁等级与钻石 
	/// <summary>
	/// Entry 1 of the same table. Its OpenNumber is the diamond price of slot two, shown by
	/// checktext and charged by go1.
	/// </summary>
	private PropApearData apData;            //解锁等级与钻石
	public GameObject ChoseK1;            //显示文本
    public GameObject ChoseK2;            //显示文本2
	public UnityEngine.UI.Text PropText2;        //显示文本2
	public UnityEngine.UI.Text PropText3;        //显示文本3
	public UnityEngine.UI.Text CompleteText;		//完成
    public UnityEngine.UI.Text PropNameOne;      //名字1
    public UnityEngine.UI.Text PropNameTwo;      //名字2
    public UnityEngine.UI.Text PropNmaeThree;    //名字3
	public UnityEngine.UI.Text completetext;	//完成文本
	public UnityEngine.UI.Text DiamondTextComp; 	//钻石价格文本
	private string nochose;           //未选择
	public TextColour colour;
    public GameObject SuoTu1;         //锁图1
    public GameObject SuoTu2;         //锁图2
    public GameObject jiesuo3;        //解锁
    public GameObject dangqian3;      //当前
	public GameObject ObjShow;		//效果介绍面板
	public GameObject txtx;
	/// <summary>
	/// Loads the unlock table before anything reads ApData or apData. The table must have at least
	/// three entries, or the casts at index 1 and 2 fail.
	/// </summary>
	void Start () {
        WelroTro.Data.PlayerData.PropAppearData a = new WelroTro.Data.PlayerData.PropAppearData();
        a.pupData("ItemPosOpen");
        ApData = (PropApearData)WelroTro.Data.PlayerData.PropAppearData.arrlist[2];     //三个解锁条件的一个大数字
        apData = (PropApearData)WelroTro.Data.PlayerData.PropAppearData.arrlist[1];    //第二个钻石解锁的一个数字
        string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_shop_title");
        WelroTro.WelrotroAssetBundleManager.LoadAssetBunld("PublicTexture");
        string text6 = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_unlock");   //即解锁的表格数值
        PropText2.text = text6;
        string text7 = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_lock");   // lock表数值
        PropText3.text = text7;
        group = plane.GetComponent<UnityEngine.UI.GridLayoutGroup>();           //获得排序组件
        nochose = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_unchoose");      //获取未选择信息  
        // Must run before checkSave, because diaoyong looks up these images by slot index.
        imagelist.Add(imag1);
        imagelist.Add(imag2);
        imagelist.Add(imag3);
        string a1 = text;
        // Two colours, given as RGB fractions, passed with the localized title text to TextColour
        // for the title styling.
        UnityEngine.Color c = new UnityEngine.Color(0.87058824f, 0.92941177f, 0.21176471f, 1f);
        UnityEngine.Color c1 = new UnityEngine.Color(0.6117647f, 0.8117647f, 0.10980392f, 1f);
        colour.SetTextColour(a1, c, c1);
        // Order matters here. Saved slots are drawn first, then lock states, then the buttons are
        // disabled, and last the choice boxes may be repositioned.
        checkSave();			//检查数据
        Check();
        kongzhi();
        pailie();
	}
	
	/// <summary>
	/// Each saved slot ID that is not zero is drawn through diaoyong with slot indexes 0, 1 and 2.
	/// An ID of 0 leaves the slot image as it was and shows the "unchosen" text.
	/// </summary>
	public void checkSave(){       //检查本地保存的三个数据
        if (WelroTro.WelrotroSave.GetInt("PROPS_ONE") != 0)
        {
            int a = 0;
            int B = WelroTro.WelrotroSave.GetInt("PROPS_ONE");
            diaoyong(a,B);
        }
        else
        {
            PropNameOne.text = nochose;
        }

        if (WelroTro.WelrotroSave.GetInt("PROPS_TWO") != 0)
        {
            int a = 1;
            int B = WelroTro.WelrotroSave.GetInt("PROPS_TWO");
            diaoyong(a, B);
        }
        else
        {
            PropNameTwo.text = nochose; 
        }

        if (WelroTro.WelrotroSave.GetInt("PROPS_THREE") != 0)
        {
            int a = 2;
            int B = WelroTro.WelrotroSave.GetInt("PROPS_THREE");
            diaoyong(a,B);
        }
        else
        {
            PropNmaeThree.text = nochose;
        }
	}
	public void kongzhi(){       //隐藏效果面板并禁用三个按钮
		ObjShow.SetActive(false);
		b1.enabled = false;
		b2.enabled = false;
		b3.enabled = false;
	}
	
	/// <summary>
	/// Shows the slot image at index i, loads the icon named "Props_Icon_" plus the ID from the
	/// PublicTexture bundle, and writes the localized item name into the matching name text. Any i
	/// other than 0 to 2 fails at the list lookup.
	/// </summary>
	public void diaoyong(int i,int id){         // 刷新最左边的大图和最上面的文字信息      i代表的是根据本地保存的解锁是那个，id代表的是道具的id
        GameObject wo = (GameObject)imagelist[i];     //根据传过来的标记获得相应的大图
		wo.SetActive(true);
        UnityEngine.UI.Image wo2 = wo.GetComponent<UnityEngine.UI.Image>();
        WelroTro.Data.PlayerData.PropData Data = WelroTro.Data.PlayerData.PropDataList.GetInstance().GetPropdata(id);
		wo2.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + id, "PublicTexture");     //刷新相应大图
        if (i == 0)
        {
            PropNameOne.text = WelroTro.WelrotroLanguage.GetInstance().GetText(Data.Item_Name);
        }
        if (i == 1)
        {
            PropNameTwo.text = WelroTro.WelrotroLanguage.GetInstance().GetText(Data.Item_Name);
        }
        if (i == 2)
        {
            PropNmaeThree.text = WelroTro.WelrotroLanguage.GetInstance().GetText(Data.Item_Name);
        }
	}
	/// <summary>
	/// Matches the clicked object to a button by name only, so every button in the checks needs a
	/// distinct name. Close and battle both refresh the parent dialog through gub before this
	/// object is destroyed.
	/// </summary>
	public void ButtonOnClick(GameObject obj){                    //按钮点击事件
		if(CloseBtn.name.Equals(obj.name)){         //关闭按钮
			gub();
			Destroy(this.gameObject);
		}
		if (jiesuoBtn.name.Equals(obj.name)){  //解锁按钮
			go1();
		}
		if (zdBtn.name.Equals(obj.name)){   //攻击按钮
			gub();
			Destroy(this.gameObject);
		}
		// All three slot buttons run the same three steps: disable every slot button, write pData
		// into the slot, then re-sort the saved slots by ID.
		if (PropBtn1.name.Equals(obj.name)){             //道具按钮1
			int a = 1;
			kongzhi();
			judge(a);
            paixu();
		}
		if (PropBtn2.name.Equals(obj.name)){         //道具按钮2
			int a = 2;
			kongzhi();
			judge(a);
            paixu();
		}
		if(PropBtn3.name.Equals(obj.name)){       //道具按钮3
			int a = 3;
			kongzhi();
			judge(a);
            paixu();
		}
	}
    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the boxes move either when slot two is not bought
    /// and the level reaches NeedConditions, or whenever PROPS_CHANGE is not zero.
    /// </summary>
    public void pailie(){
        if (WelroTro.WelrotroSave.GetInt("PROPS_SECOND") != 1 && WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel >= ApData.NeedConditions|| WelroTro.WelrotroSave.GetInt("PROPS_CHANGE") != 0)
        {                       //当道具解锁条件满足时交换选择的位置
            ChoseK1.transform.localPosition = new Vector3(96, 32, 0);
            ChoseK2.transform.localPosition = new Vector3(-4, 31, 0);
        }
  
    }
    /// <summary>
    /// Keeps the unlocked slots ordered by ascending item ID. Names, images and saved keys are
    /// swapped together. When slot two is not bought and the level is below OpenNumber, no branch
    /// matches and nothing changes.
    /// </summary>
    public void paixu()
    {
        int A;
        int B =WelroTro.WelrotroSave.GetInt("PROPS_ONE");
        int C =WelroTro.WelrotroSave.GetInt("PROPS_TWO");
        int D = WelroTro.WelrotroSave.GetInt("PROPS_THREE");
        if (WelroTro.WelrotroSave.GetInt("PROPS_SECOND") == 0 && WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel >= ApData.OpenNumber)
        {                                                                                                                     //当只解锁了第三个选项的道具时
            // Only slots one and three are open here. With B=7 and D=3, the names swap, slot one
            // gets icon 3 and slot three gets icon 7. An empty slot (0) also sorts into slot one.
            if (B > D)
            {
                string t = PropNameOne.text;
                PropNameOne.text = PropNmaeThree.text;
                PropNmaeThree.text = t;
                image1.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + D, "PublicTexture");
                image3.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + B, "PublicTexture");
                WelroTro.WelrotroSave.SetInt("PROPS_ONE", D,true);
                WelroTro.WelrotroSave.SetInt("PROPS_THREE", B,true);
            }
            else
            {
                image1.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + B, "PublicTexture");
                image3.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + D, "PublicTexture");
                WelroTro.WelrotroSave.SetInt("PROPS_ONE", B,true);
                WelroTro.WelrotroSave.SetInt("PROPS_THREE", D,true);
            }
        }
        else
        {                                                                       //当只解锁了前两个选项的道具时
            // Only slots one and two are open, and they are ordered the same way.
            if (WelroTro.WelrotroSave.GetInt("PROPS_SECOND") != 0 && WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel < ApData.OpenNumber)
            {
                if (B > C)
                {
                    string t = PropNameOne.text;
                    PropNameOne.text = PropNameTwo.text;
                    PropNameTwo.text = t;
                    image1.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + C, "PublicTexture");
                    image2.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + B, "PublicTexture");
                    WelroTro.WelrotroSave.SetInt("PROPS_ONE", C,true);
                    WelroTro.WelrotroSave.SetInt("PROPS_TWO", B,true);
                }
                else
                {
                    image1.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + B, "PublicTexture");
                    image2.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + C, "PublicTexture");
                    WelroTro.WelrotroSave.SetInt("PROPS_ONE", B,true);
                    WelroTro.WelrotroSave.SetInt("PROPS_TWO", C,true);
                }

            }
            else
            {                                                                  //当三个都解锁时
                // All three slots are open.
                if (WelroTro.WelrotroSave.GetInt("PROPS_SECOND") != 0 && WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel >= ApData.OpenNumber)
                {
                    string t;
                    // Three compare-swaps sort the IDs. For B=5, C=3, D=1, the first swap gives
                    // 3,5,1, the second gives 3,1,5, and the third gives 1,3,5. The names follow
                    // each swap.
                    if (B > C)
                    {
                        A = B;
                        B = C;
                        C = A;
                        t = PropNameOne.text;
                        PropNameOne.text = PropNameTwo.text;
                        PropNameTwo.text = t;
                    }
                    if (C > D)
                    {
                        A = C;
                        C = D;
                        D = A;
                        t = PropNameTwo.text;
                        PropNameTwo.text = PropNmaeThree.text;
                        PropNmaeThree.text = t;
                    }
                    if (B > C)
                    {
                        A = B;
                        B = C;
                        C = A;
                        t = PropNameOne.text;
                        PropNameOne.text = PropNameTwo.text;
                        PropNameTwo.text = t;
                    }
                    // Redraws all three icons and saves the sorted order, even when nothing was
                    // swapped.
                    image1.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + B, "PublicTexture");
                    image2.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + C, "PublicTexture");
                    image3.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + D, "PublicTexture");
                    WelroTro.WelrotroSave.SetInt("PROPS_ONE", B,true);
                    WelroTro.WelrotroSave.SetInt("PROPS_TWO", C,true);
                    WelroTro.WelrotroSave.SetInt("PROPS_THREE", D,true);
                }
            }
        }
    }
	/// <summary>
	/// Writes pData into slot idex (1 to 3). It needs BackAppect to have set pData and chosetext
	/// first. The old slot ID is cleared in PropCkDataList before the new one is marked, so both
	/// stay in step with the saved keys. Afterwards the other two slot buttons are off and the
	/// details button is back on.
	/// </summary>
	public void judge(int idex){                      //选择道具时的数据替换，由三个不同的按钮点击然后替换大图
        if (idex == 1)  
        {
            image1.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + pData.Item_ID, "PublicTexture");
            WelroTro.Data.PlayerData.PropCkDataList.GetInstance().RemoveChose(WelroTro.WelrotroSave.GetInt("PROPS_ONE"));
            WelroTro.Data.PlayerData.PropCkDataList.GetInstance().SetChose(pData.Item_ID);
            WelroTro.WelrotroSave.SetInt("PROPS_ONE", pData.Item_ID, true);
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_choose_select");
            chosetext.text = text + string.Empty;
            PropNameOne.text = WelroTro.WelrotroLanguage.GetInstance().GetText(pData.Item_Name);    
            ok();
            b2.enabled = false;
            b3.enabled = false;
            jieShuo.enabled = true;
        }
        if (idex == 2)
        {
            WelroTro.Data.PlayerData.PropCkDataList.GetInstance().RemoveChose(WelroTro.WelrotroSave.GetInt("PROPS_TWO"));
            image2.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + pData.Item_ID,"PublicTexture");  
            WelroTro.Data.PlayerData.PropCkDataList.GetInstance().SetChose(pData.Item_ID);
			WelroTro.WelrotroSave.SetInt ("PROPS_TWO", pData.Item_ID,true);
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_choose_select");
            chosetext.text = text + string.Empty;
			PropNameTwo.text = WelroTro.WelrotroLanguage.GetInstance().GetText(pData.Item_Name);
            ok();
			b1.enabled = false;
			b3.enabled = false;
			jieShuo.enabled = true;			
        }
		if (idex == 3)
        {
			WelroTro.Data.PlayerData.PropCkDataList.GetInstance().RemoveChose(WelroTro.WelrotroSave.GetInt("PROPS_THREE"));
			image3.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + pData.Item_ID,"PublicTexture");
            WelroTro.Data.PlayerData.PropCkDataList.GetInstance().SetChose(pData.Item_ID);
			WelroTro.WelrotroSave.SetInt ("PROPS_THREE", pData.Item_ID,true);
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_choose_select");
            chosetext.text = text + string.Empty;
            PropNmaeThree.text = WelroTro.WelrotroLanguage.GetInstance().GetText(pData.Item_Name);
			ok ();
			b1.enabled = false;
			b2.enabled = false;
            jieShuo.enabled = true;	
        }
	}
	/// <summary>
	/// Refreshes the visuals of each list entry from its PropCkData. Index i in PropCkList is
	/// paired with index i in CreateProps.poplist, so both lists must share order and length.
	/// </summary>
	public void ok(){
		for (int i = 0; i < WelroTro.Data.PlayerData.PropCkDataList.GetInstance().PropCkList.Count; i++) {
			WelroTro.Data.PlayerData.PropCkData On = (WelroTro.Data.PlayerData.PropCkData)WelroTro.Data.PlayerData.PropCkDataList.GetInstance().PropCkList[i];
			GameObject iw = CreateProps.poplist[i] as GameObject;
				// Only entries that CloseOrOpen reports as 1 are restyled, and only for Chose
				// values 1 or 0. Any other value leaves the entry as it is.
				if(WelroTro.Data.PlayerData.PropCkDataList.GetInstance().CloseOrOpen(On.ItemID) == 1){
                    UnityEngine.UI.Text da1 = iw.transform.FindChild("状态一").FindChild("提示").GetComponent<UnityEngine.UI.Text>() as UnityEngine.UI.Text;
					GameObject gu = iw.transform.FindChild("状态一").FindChild("复选框背景").FindChild("选").gameObject as GameObject;
                    UnityEngine.UI.Image aw = iw.transform.FindChild("状态一").FindChild("背景").GetComponent<UnityEngine.UI.Image>() as UnityEngine.UI.Image;
					// Chose 1 gives the "selected" text, background bj2 and a visible check mark.
					// Chose 0 gives the "unchosen" text, bj1 and no check mark.
					if(On.Chose == 1){
                        string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_choose_select");
                        da1.text = text + string.Empty;
						aw.sprite = bj2;
						gu.SetActive(true);
					}if(On.Chose == 0){
                        string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_unchoose");
                        da1.text = text + string.Empty;
						aw.sprite = bj1;
						gu.SetActive(false);
					}
				}
		}
	}
	/// <summary>
	/// Builds one list entry per item in PropDataList. The field data is left holding the last
	/// item.
	/// </summary>
	public void CheckProp(){                      //初始化道具列表
		propList.Clear();
		view = Vew.GetComponent<UnityEngine.UI.ScrollRect>();       //获得道具道路列表
		proplist = WelroTro.Data.PlayerData.PropDataList.GetInstance().Proplist;  //道具集合
		// Seven or more items turn scrolling on and narrow the cells to 165 wide. Six or fewer
		// turn scrolling off and use 176-wide cells.
		if(proplist.Count >= 7){         //当预制体数量大于6时提供下滚功能
			view.enabled = true;
			group.cellSize = new Vector2(165,300);
			HuaDong.SetActive(true);
		}else{                           //如果预制体数量不大于6时则没用滚动功能
			view.enabled = false;
			group.cellSize = new Vector2(176,300);
			HuaDong.SetActive(false);
		}
        for (int i = 0; i < proplist.Count; i++)
        {
            data = (WelroTro.Data.PlayerData.PropData)proplist[i];     //获得道具的数据
            GameObject wo = (GameObject)Instantiate(prefabs, transform.position, transform.rotation); //初始化prefab预制体
            wo.transform.SetParent(transform.FindChild("道具选择框").FindChild("Panel"));
            // SetParent keeps the world transform by default, so the scale is reset to 1
            // afterwards.
            wo.transform.localScale = new Vector3(1f, 1f, 1f);
            PropsPrefabDialog pw = wo.GetComponent<PropsPrefabDialog>();
            propList.Add(wo);
        }
	}
	/// <summary>
	/// Adds one placeholder entry to the same panel the item list uses.
	/// </summary>
	public void otherPrefab(){         //未获取得预制体Prefab
		GameObject wo = (GameObject)Instantiate(expectPrefab, transform.position, transform.rotation);
			wo.transform.SetParent(transform.FindChild("道具选择框").FindChild("Panel"));
			wo.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	/// <summary>
	/// Clears the static image list so the next Start adds exactly three images again. It then
	/// shows the sibling dialog named "NewCheckpointDialogPrefabs(Clone)" and calls check on its
	/// PropsBrowse. That sibling must exist under the same parent.
	/// </summary>
	public void gub(){      //销毁prefab预制体，并刷新窗体
		imagelist.Clear();
		GameObject wo = transform.parent.FindChild("NewCheckpointDialogPrefabs(Clone)").gameObject;
		wo.SetActive(true);
		PropsBrowse pw = wo.transform.FindChild("道具背景").GetComponent<PropsBrowse>();
		pw.check();
	}

	/// <summary>
	/// Slot two is unlocked when PROPS_SECOND is exactly 1. The locked branch does not switch
	/// SuoTu1 back on.
	/// </summary>
	public void Check(){         //检查显示文本
		checktext();
		if (WelroTro.WelrotroSave.GetInt("PROPS_SECOND") == 1){              //解锁开启按钮
            jiesuo.SetActive(false);
            Dangqian2.SetActive(true);
            SuoTu1.SetActive(false);
		}else{
			jiesuo.SetActive(true);
            Dangqian2.SetActive(false);
		}

        // Slot three unlocks when the max level reaches NeedConditions. For example,
        // NeedConditions 20 with max level 20 enables B3.
        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel >= ApData.NeedConditions)
        {              //解锁开启按钮3
            B3.enabled = true;
            jiesuo3.SetActive(false);
            dangqian3.SetActive(true);
            SuoTu2.SetActive(false);
            
        }
        else
        {
            B3.enabled = false;
            jiesuo3.SetActive(true);
            dangqian3.SetActive(false);
        }
	}
	
	/// <summary>
	/// Builds the level condition text as tip1 + number + tip2. For example, NeedConditions 20
	/// gives tip1, then "20", then tip2.
	/// </summary>
	public void checktext(){        //显示文本替换   
        string text1 = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_level_finish_tip_1");  //完成条件中的一部分
        string text2 = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_level_finish_tip_2");  //完成条件中的一部分
		completetext.text = text1 + ApData.NeedConditions + text2;
		DiamondTextComp.text = apData.OpenNumber + string.Empty;
	}
	
	/// <summary>
	/// Buys slot two. Equal funds are enough: 80 diamonds against a price of 80 leaves 0, so the
	/// purchase goes ahead. With 50 diamonds the result is -30, and the confirmation prefab appears
	/// centred under the parent instead.
	/// </summary>
	public void go1(){       //钻石解锁完成提示
		if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerDiamonds - apData.OpenNumber < 0){      //检查钻石是否足够
			GameObject wo = (GameObject)Instantiate(surePrefabs, transform.position, Quaternion.identity);
			wo.transform.SetParent(transform.parent);
			wo.transform.localPosition = new Vector3(0, 0,0);
			wo.transform.localScale = new Vector3(1, 1, 1);
		}else{
			// Same table entry as apData, so the charge matches the price shown by checktext.
			PropApearData aData = (PropApearData)WelroTro.Data.PlayerData.PropAppearData.arrlist[1];       //扣除钻石
			WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerDiamonds(-aData.OpenNumber);
			WelroTro.WelrotroSave.SetInt("PROPS_SECOND", 1,true);        //本地保存开启第二个按钮数据
			jiesuodiaoyong();     //调用解锁成功的相关方法
		}
	}
	
	/// <summary>
	/// Called by a list entry before a slot is filled. It caches that entry's choose-state text and
	/// background image, and the item data that judge and gogo write into a slot.
	/// </summary>
	public void BackAppect(WelroTro.Data.PlayerData.PropData Data,GameObject a){     //道具详情传过来的数据
        propsPrefabDialog = a;  //获得自身所代表的Prefab Object
        chosetext = propsPrefabDialog.transform.FindChild("状态一").FindChild("选择").FindChild("Text").GetComponent<UnityEngine.UI.Text>();
        bjTu = propsPrefabDialog.transform.FindChild("状态一").FindChild("背景").GetComponent<UnityEngine.UI.Image>();
		pData = Data;
	}

	/// <summary>
	/// Applies the same unlocked visuals as Check, and marks slot two as unchosen because it is
	/// still empty.
	/// </summary>
	public void jiesuodiaoyong(){        //刷新第二个道具解锁显示数据
        jiesuo.SetActive(false);
        Dangqian2.SetActive(true);
		PropNameTwo.text = nochose;
        SuoTu1.SetActive(false);
	}
    /// <summary>
    /// Enables the slot buttons that are open. Slot one is always open, slot two needs PROPS_SECOND
    /// equal to 1, and slot three needs max level of at least ApData.OpenNumber.
    /// </summary>
    public void kitte() 
    {
        b1.enabled = true;
        if (WelroTro.WelrotroSave.GetInt("PROPS_SECOND") == 1)
        {
            b2.enabled = true;
        }else
            b2.enabled = false;
        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel < ApData.OpenNumber)
        {
            b3.enabled = false;
        }
        else
        {
            b3.enabled = true;
        }
    }
	/// <summary>
	/// Every slot whose saved ID equals ta's ID is overwritten with pData. Each one is cleared from
	/// and then marked in PropCkDataList, saved, shown, and the tapped entry's background is reset
	/// to bj1. ok then restyles the list.
	/// </summary>
	public void gogo(WelroTro.Data.PlayerData.PropData ta){					//替换传到的数据，将替换的数据改为选中状态，将替换下来的数据改为未选择状态
		prodata = ta;
		if(prodata.Item_ID == WelroTro.WelrotroSave.GetInt("PROPS_ONE")){
			WelroTro.Data.PlayerData.PropCkDataList.GetInstance().RemoveChose(WelroTro.WelrotroSave.GetInt("PROPS_ONE"));
			WelroTro.Data.PlayerData.PropCkDataList.GetInstance().SetChose(pData.Item_ID);
			WelroTro.WelrotroSave.SetInt("PROPS_ONE", pData.Item_ID,true);
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_choose_select");
            chosetext.text = text + string.Empty;
			bjTu.sprite = bj1;
			image1.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + pData.Item_ID,"PublicTexture");
			ok();
		}if(prodata.Item_ID == WelroTro.WelrotroSave.GetInt("PROPS_TWO")){
			WelroTro.Data.PlayerData.PropCkDataList.GetInstance().RemoveChose(WelroTro.WelrotroSave.GetInt("PROPS_TWO"));
			WelroTro.Data.PlayerData.PropCkDataList.GetInstance().SetChose(pData.Item_ID);
			WelroTro.WelrotroSave.SetInt("PROPS_TWO", pData.Item_ID,true);
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_choose_select");
            chosetext.text = text + string.Empty;
			bjTu.sprite = bj1;
			image2.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + pData.Item_ID,"PublicTexture");
			ok();
		}if(prodata.Item_ID == WelroTro.WelrotroSave.GetInt("PROPS_THREE")){
			WelroTro.Data.PlayerData.PropCkDataList.GetInstance().RemoveChose(WelroTro.WelrotroSave.GetInt("PROPS_THREE"));
			WelroTro.Data.PlayerData.PropCkDataList.GetInstance().SetChose(pData.Item_ID);
			WelroTro.WelrotroSave.SetInt("PROPS_THREE", pData.Item_ID,true);
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_choose_select");
            chosetext.text = text + string.Empty;
			bjTu.sprite = bj1;
			image3.sprite = WelroTro.WelrotroSprite.LoadSprite("Props_Icon_" + pData.Item_ID,"PublicTexture");
			ok();
		}
		// The b3 value set here is always replaced by the level check just below, so b3 ends up
		// depending on max level only.
		if (WelroTro.WelrotroSave.GetInt("PROPS_SECOND") == 1){
			b2.enabled = true;
			b3.enabled = false;
		}
		if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel >= ApData.NeedConditions){
			b3.enabled = true;
		}else{
			b3.enabled = false;
		}
	}

	/// <summary>
	/// Opens the info popup and then shows the effect description panel.
	/// </summary>
	public void xiaoguo(){        //初始化效果详情预制体
		intanc();
		ObjShow.SetActive(true);
	}
	
	/// <summary>
	/// Creates the popup beside this dialog, centred at scale 1, and passes this controller to
	/// XinxiTCK.xinxi. The details button stays off until judge turns it back on.
	/// </summary>
	public void intanc(){				//实例化信息弹窗
		GameObject wo = Instantiate(txtx) as GameObject;
		wo.transform.SetParent(gameObject.transform.parent);
		wo.transform.localPosition = new Vector3(0,0,0);
		wo.transform.localScale = new Vector3(1,1,1);
		
        XinxiTCK pc = wo.GetComponent<XinxiTCK>() as XinxiTCK;
		pc.xinxi(this);
		jieShuo.enabled = false;
	}
	
	/// <summary>
	/// Shows the placeholder bj4 and the "unchosen" text for each open slot whose saved ID is 0.
	/// Slot two counts as open only after purchase.
	/// </summary>
	public void remove(){               //当道具一和二为0时显示无图的图片
		if (WelroTro.WelrotroSave.GetInt("PROPS_ONE") == 0){
			image1.sprite = bj4;
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_unchoose");
            PropNameOne.text = text;
		}if (WelroTro.WelrotroSave.GetInt("PROPS_TWO") == 0 && WelroTro.WelrotroSave.GetInt("PROPS_SECOND") != 0){
			image2.sprite = bj4;
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_unchoose");
            PropNameTwo.text = text;
            SuoTu1.SetActive(false);
		}if (WelroTro.WelrotroSave.GetInt("PROPS_THREE") == 0 && WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel > ApData.OpenNumber){
			image3.sprite = bj4;
            string text = WelroTro.WelrotroLanguage.GetInstance().GetText("Item_unchoose");
            PropNmaeThree.text = text;
            SuoTu2.SetActive(false);
		}
	}
}
