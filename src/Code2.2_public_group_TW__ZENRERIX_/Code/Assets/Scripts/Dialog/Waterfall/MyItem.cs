/*
 * Shows the player's own row at the top of the friend list, with the switch for accepting energy
 * from friends. Turning the switch off first asks for confirmation in a SureOrCencal dialog;
 * turning it on goes straight to the server. Only after the server succeeds are isAccept and the
 * shared FriendDataList flag flipped and the switch sprites redrawn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;

public class MyItem : MonoBehaviour {
	
	/// <summary>
	/// Index 0 is the accept-on tag sprite and index 1 the off sprite, matching the order of
	/// PopupFileName.
	/// </summary>
	public Sprite[] YesAndNoSP;

	public Image icon;
	public Image CupIcon;
	public Text passLevel;
	public Text friendName;
	public Text rank;
	public Button btn;
	
	public Image CloseTag;
	public Image ClosePopup;

	public bool isAccept;

	private string[] CupFileName = new string[]{"GoldCup","SilverCup","CopperCup"};
	public FriendData data;
	private string[] PopupFileName = new string[]{"Popup_Accept","Popup_No"};

	public Text PlayerID; 

	// Use this for initialization
	void Start () {
	
		friendName.text = "我";
		rank.text = "1";
		rank.gameObject.SetActive(false);
		CupIcon.gameObject.SetActive(false);
	}
	
	public void InitItemData(FriendData data, bool isAccept)
	{
		// A null record returns at once, leaving the labels as they are.
		if(data == null)
		{
			return;
		}
		this.data = data;
		
		friendName.text = data.Item_Name;
		passLevel.text =  "完成" + data.Item_PassLevel + "关";
		rank.text = data.Item_Rank.ToString();

		CupIcon.gameObject.SetActive(false);
		rank.gameObject.SetActive(true);
		// Same cup rule as friend rows: ranks 1 to 3 show a cup instead of the number.
		if(data.Item_Rank != 0 && data.Item_Rank <= CupFileName.Length)
		{
			CupIcon.gameObject.SetActive(true);
			CupIcon.sprite = WelrotroSprite.LoadSprite ("Texture/Friend/" + CupFileName[data.Item_Rank - 1]);
			rank.gameObject.SetActive(false);
		}

		this.isAccept = isAccept;
		ShowWsitch(this.isAccept);

		StartCoroutine(LoadImg());
	}
	
	IEnumerator LoadImg()
	{
		WWW www = new WWW(data.Item_IconFileName);             
		yield return www;              
		if(www.error == null)
		{
			Texture2D texture = www.texture;
			// The player's own avatar must be at least 180 pixels wide, stricter than the 40 used
			// in friend rows.
			if(texture != null && texture.width >= 180)
			{
				Sprite tempSp = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height),new Vector2(0,0));
				icon.sprite = tempSp;
			}
		}
	}

	public void SendSwitch()
	{
		if(isAccept)
		{
			GameObject obj = Resources.Load("GameDialog/SureOrCencal") as GameObject;
			GameObject dobj = (GameObject)Instantiate(obj);

			// The dialog has no parent, so these local values act in world space.
			dobj.transform.localPosition = new Vector3(0f, 0f , -100f);
			dobj.transform.localScale = Vector3.one;

			dobj.GetComponent<SureOrCencal>().Sure.onClick.AddListener(SureSwitch);
		}
		else
		{
			SureSwitch();
		}

	}

	public void SureSwitch()
	{
		NetLoading.GetInstance().ShowLoading();
		// The server receives the target state, the opposite of the current isAccept. Local state
		// changes only in SendSwitchFinish.
		LinesGameHttpByPhp.GetInstance().UpdateFriendStatusByPHP(new WelroTro.HttpCommand.CommandDelegateGameCallBack(SendSwitchFinish),!isAccept);
	}

	public void SendSwitchFinish(bool isSuccess)
	{
		NetLoading.GetInstance().EndLoading();
		if(!isSuccess)
		{
			return;
		}
		isAccept = !isAccept;
		FriendDataList.GetInstance().IsAccept = isAccept;
		ShowWsitch(isAccept);
		if(isAccept)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("成功开启接收体力", "PlayerInfoUICanvas");
		}
	}

	public void ShowWsitch(bool b)
	{
		if(b)
		{
			CloseTag.sprite = YesAndNoSP[0];
			ClosePopup.sprite = WelrotroSprite.LoadSprite ("Texture/Friend/" + PopupFileName[0]);

			CloseTag.SetNativeSize();
			CloseTag.transform.localScale = 0.45f *Vector3.one;
		}
		else
		{
			CloseTag.sprite = YesAndNoSP[1];
			ClosePopup.sprite = WelrotroSprite.LoadSprite ("Texture/Friend/" + PopupFileName[1]);

			CloseTag.SetNativeSize();
			CloseTag.transform.localScale = Vector3.one;
		}
	}
}
