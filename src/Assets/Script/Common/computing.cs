/*
 * Runs a share-and-like panel opened from a MapLevelWin, so maplevelwin must be assigned before
 * Start, which calls into it at once. Start picks type1 or type2 from the player's
 * isShowWeixinShare flag, loads the panel sprites from an asset bundle and shows the share reward.
 * createimage sizes the background to the text and fetches two remote images. The share buttons
 * log an event and hand off to maplevelwin, and both destroy methods clear its computing1
 * reference.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro;

public class computing : MonoBehaviour {
	[HideInInspector]
	public MapLevelWin	maplevelwin;

	public Image icon;
	public Text name;
	public Text nametranspond;
	private int cishu;
	public Image caidanjietu;
	public Text caidanhua;

	public Button dianzan;
	public Image BGback;
	[HideInInspector]
	private RectTransform BGbacktransform;
	[HideInInspector]
	public Animator animator;

	public GameObject  Uiimage;
	public Image Uiimageicon;
	public Text uiimagetext;
	public Image dianzandi;
	public Image zhuanfa;
	public Image xin;

	public GameObject type1;
	public GameObject type2;
	
	public Text info;
	string imageurl;
	// Use this for initialization
	void Start () {
        // Must be set before any Like, since dianzanshow plays states on this animator.
        animator = dianzan.gameObject.GetComponent<Animator>();

        maplevelwin.caidanjiangli();

        if (PlayerInfo.instance.playerData.isShowWeixinShare)
        {
            type1.SetActive(false);
            type2.SetActive(true);
        }
        else
        {
            type1.SetActive(true);
            type2.SetActive(false);
        }

        StartCoroutine(LoadSprite());
		info.text ="当日首次分享将获得"+ maplevelwin .shareGoldNum+"金币";
	}

	IEnumerator LoadSprite() {

		AssetResources.instance.AddAssetName("shareWeiBo/ShareWeiBoImages");
		AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");  
        // Polls once per frame until the bundle request finishes; there is no timeout, so the
        // sprites stay unset until it does.
        while (!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages"))
        {
            yield return 0;
        }

        Image dianzan1 = dianzan.GetComponent<Image>();
        dianzan1.sprite = WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages", "zan_di");
        dianzandi.sprite = WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages", "dianzan");
        xin.sprite = WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages", "zanzhe");
        Uiimage.GetComponent<Image>().sprite = WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages", "jinbidi");
	
		// The int overload excludes the upper bound, so the count runs from 100000 to 299999.
		int number = Random.Range (100000, 300000);
		nametranspond.text = "Tom，小明，小红，小华，小丽，小军，小东等" + number+"人点赞......";

        yield break;
    }

    // Update is called once per frame
    void Update () {
	
	}

	public void DestoryThis()
	{
		Destroy(this.gameObject);

		maplevelwin.computing1 = null;
	}


    /// <summary>
    /// Does the same as DestoryThis, then has maplevelwin run CaidanExit.
    /// </summary>
    public void DeatoryThisAnd()
    {
        Destroy(this.gameObject);

        maplevelwin.computing1 = null;

        maplevelwin.CaidanExit();
    }

	public void WeiBo()
	{
        TalkDataManager.getInstance().TalkData(TalkDataManager.colorEggShare, TalkDataManager.colorEggShareEvent, 1);
		maplevelwin.Tips(7,null);
       

    }
	public void WeiBoceshi()

	{

		maplevelwin.CaiDadAddGold();

	}

	public void Weixin()
	{
        TalkDataManager.getInstance().TalkData(TalkDataManager.colorEggShare, TalkDataManager.colorEggShareEvent, 1);

        maplevelwin.WeixinTips (7, null);
	}




	public void Like()
	{
		dianzanshow();
		// Only the first Like prepends the channel name; later presses still toggle the like
		// animation.
		if (cishu == 0)
		{
			nametranspond.text =  ""+WelroTro.Data.PlayerData.PlayerInfo .instance .playerData .channeName +"，"+ nametranspond.text;
			cishu++;
		}
		else
		{
			return;
		}
	}

	public void ShowUiimage(WelroTro.Data.PlayerData.PropData propdata, int num)
    {
        Uiimageicon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + propdata.Item_IconFileName);
		Uiimageicon.SetNativeSize();
		// Scales the native-size icon down to 45%.
		Uiimageicon.gameObject.transform.localScale = new Vector3 (0.45f,0.45f,0.45f);
		uiimagetext.text = "+" + num;
	}



	public void  InitNum(int num)
	{
        // Start also writes this text, so a call made before Start is overwritten with
        // shareGoldNum.
        info.text = "当日首次分享将获得" + num + "金币";
	}

	public void createimage(string hua,string _imageurl)
	{
        imageurl = _imageurl;
		// Integer division adds 25 units of height per full 15 characters; for example, 40
		// characters give 1045 + 2*25 = 1095.
		int cong = hua.Length / 15;
		BGbacktransform = BGback.GetComponent<RectTransform> ();
		BGbacktransform.sizeDelta = new Vector2 (870,1045 + cong * 25);  

		caidanhua.text = hua;

        StartCoroutine(LoadImg());
		StartCoroutine (LoadImg1(PlayerInfo.instance.playerData.channelHead));
    }

    IEnumerator LoadImg()
	{
		WWW www = new WWW(imageurl);
		yield return www;
		if(www.error == null)
			
		{

            Texture2D texture2D = www.texture;

            // A failed download or an image narrower than 180 px leaves the current sprite in
            // place.
            if (texture2D != null && texture2D.width >= 180)
            {
                Sprite tempSp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
                caidanjietu.sprite = tempSp; ;
            }
            
			
		}
	}

	IEnumerator LoadImg1(string url)  
	{
        Debuger.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~" + url);
		WWW w = new WWW (url);
		yield return w;
		if (w.error == null) {

            Texture2D texture2D = w.texture;

            // A failed, empty or narrower-than-180 px head image falls back to the local Head180
            // sprite.
            if (texture2D == null || texture2D.width < 180)
            {
                icon.sprite = WelrotroSprite.LoadSprite("Texture/Friend/Head180");
            }
            else
            {
                Sprite tempSp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
                icon.sprite = tempSp;
            }
           	
		} else
        icon.sprite=WelrotroSprite.LoadSprite("Texture/Friend/Head180");
		
		yield return null;
	}

	public void dianzanshow()
	{
		// The first press shows the button and plays zanshen; pressing while it is shown plays
		// zansuo and hides it after 0.34 s.
		if (!dianzan.gameObject.active )
		{
			dianzan.gameObject.SetActive (true);
			animator.Play("zanshen");
        }
        else
        {
           
            animator.Play("zansuo");
			StartCoroutine (screenshot (0.34f));
		}
	}

	IEnumerator screenshot(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		dianzan.gameObject.SetActive(false);
	}
}
