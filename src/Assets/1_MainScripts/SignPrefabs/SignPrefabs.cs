/*
 * Fills one tile of the tiled sign-in layout from a SignBiao entry. It looks up the prop through
 * PropDataList, loads the icon from Resources, shows or hides the masks by comparing sign1.singday
 * with the entry ID, and builds the day number from digit sprites. It also offers helpers that
 * swap only the icon or the count.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

/// <summary>
/// Sign prefabs.挂在签到平铺的每一个prefabs上
/// </summary>
public class SignPrefabs : MonoBehaviour {

    /// <summary>
    /// 物品名称和图标
    /// </summary>
	public Image icon;
  /// <summary>
  /// 盖上去可以显示颜色的板
  /// </summary>
	public Image menghei;
    /// <summary>
    /// 和上面的物品同样的，一大一小的组织别的UI
    /// </summary>
	public Image menghei1;
    /// <summary>
    /// 外面的金属壳子
    /// </summary>
	public Image BG;

    /// <summary>
    /// 物品数量
    /// </summary>
	public Text sum;

	//签到包含物品1的处理
	[HideInInspector]
	public PropData nowsign;
	//签到对应的gameobject
	[HideInInspector]
	public GameObject promptOBJ;
	[HideInInspector]
	//签到包含物品2处理继承自Main_MonoBehaviour；用于Sendmessge调用
	public SignBiao signBiao;
	[HideInInspector]
	//签到包含物品3的处理
	public Sign sign1;
    /// <summary>
    /// 钻石的背板.
    /// </summary>
	public Image diamesBg;
   /// <summary>
   /// 各种天数的标志图片
   /// </summary>
	public Image[] Days;
    /// <summary>
    /// 红圈上的红圈
    /// </summary>
	public Image _sumBg;
	public Transform transx;
    /// <summary>
    /// 自己身上的上层组件
    /// </summary>
	public GameObject signprefabs;

	void Start() {
		
	}
	

	void Update() {
		
	}

    /// <summary>
    /// 显示在格子上的数据显示 格子初始化方法
    /// </summary>
    /// <param name="sign">Sign.签到实例</param>
	public void ShowWithData(SignBiao sign) {
		//显示
		gameObject.SetActive(true);
		// The tile is activated before the null check, so a null entry leaves it visible with its
		// previous content.
		if (sign == null) return;
		signBiao = sign;
		// Name[0] must parse as an integer prop ID, or int.Parse throws.
		nowsign = PropDataList.GetInstance().GetPropdata(int.Parse(signBiao.Name[0]));
		icon.sprite = Resources.Load<Sprite>("Texture/PropIcon/" + nowsign.Item_IconFileName); //得到图片
		// Icons whose sprite name contains "Character" are shrunk to 0.65 scale before
		// SetNativeSize.
		if (icon.sprite.name.Contains ("Character")) {
			icon.transform.localScale = new Vector3 (0.65f, 0.65f, 0.65f);
		}
		icon.SetNativeSize();
		// The masks stay hidden only for entries after singday; for the current day and earlier
		// days both masks are shown.
		if (sign1.singday < signBiao.ID) {//判断是不是已经签到，遮罩处理
			menghei.active = false;
			menghei1.active = false;
		} else if (sign1.singday == signBiao.ID) {
			menghei.active = true;
			menghei1.active = true;
		} else {
			menghei.active = true;
			menghei1.active = true;
		}
		//大于10号的使用
		if (signBiao.ID < 10) {
			// A one-digit ID uses Days[0] for the digit and Days[1] for the suffix sprite;
			// MyFontLayout then lays the images out again.
			Days[0].gameObject.SetActive (true);
			Days[1].gameObject.SetActive (true);
			Days[0].sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/小数字"+signBiao.ID);
			Days[1].sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/tian");
			Days[0].SetNativeSize ();
			Days[1].SetNativeSize ();
			GetComponentInChildren<MyFontLayout>().Layout ();
		} else {
			// A two-digit ID is split into tens and units; for example, 15 loads digits 1 and 5,
			// and Days[2] takes the suffix.
			Days[0].gameObject.SetActive (true);
			Days[1].gameObject.SetActive (true);
			Days[2].gameObject.SetActive (true);
			Days[0].sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/小数字"+signBiao.ID/10);
			Days[1].sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/小数字"+signBiao.ID%10);
			Days[2].sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/tian");
			Days[0].SetNativeSize ();
			Days[1].SetNativeSize ();
			Days[2].SetNativeSize ();
			GetComponentInChildren<MyFontLayout>().Layout ();
		}

		//是不是钻石的背景
		if (int.Parse(signBiao.Name[0])==12) {
			// Turned on when the prop ID is 12; nothing in this method turns it off.
			diamesBg.gameObject.SetActive(true);
		}
		sum.text = "" + signBiao.Sum[0];
	}
	public void Onclick() {
	}

	void Destory() {
		Destroy(promptOBJ.gameObject);
	}

    /// <summary>
    /// 用来设置不同的值，天等等.
    /// </summary>
    /// <param name="i">物品的id</param>
    /// <param name="number">物品数量</param>
    private void Day(int i, int number) {
		// Updates only the prop lookup and count text, without changing the icon.
		nowsign = PropDataList.GetInstance().GetPropdata(i);
		sum.text = "" + number;
	}

    /// <summary>
    /// 是否为点击类的事件
    /// </summary>
    /// <param name="sweeps">Sweeps.物品</param>
	public void sweepstakes(PropData sweeps) {
		// Hides the signprefabs object, then replaces the icon; item 13 uses a fixed stamina icon
		// path instead of its data file name.
		signprefabs.gameObject.SetActive(false);
		icon.sprite = Resources.Load<Sprite>("Texture/PropIcon/"+ sweeps.Item_IconFileName);
		if (sweeps.Item_ID == 13) {
			icon.sprite = Resources.Load<Sprite>("Texture/PropIcon/Props_Icon_Stamina5");
		}
		icon.SetNativeSize();
	}
}
