/*
 * One row of the friend list. It shows a friend's name, cleared levels, avatar and rank, with a
 * cup image instead of the number for ranks 1 to 3. The send button asks the server to give the
 * friend energy, at most once a day, and greys out on success. SetState switches the row between
 * the send button and delete-mode selection, where each toggle adds or removes the friend's ID in
 * FriendListMain's delete list.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;

public class FriendItem : MonoBehaviour {
	
	public Image icon;
	public Image CupIcon;
	public Text passLevel;
	public Text friendName;
	public Text rank;
	public Button btn;

	public Image ArrayTag;

	private GameObject itemPriceIcon;

	/// <summary>
	/// Indexed by rank minus one: rank 1 is GoldCup, 2 is SilverCup and 3 is CopperCup.
	/// </summary>
	private string[] CupFileName = new string[]{"GoldCup","SilverCup","CopperCup"};
	public FriendData data;

	public Image choose;
	public GameObject btnSend;
	public GameObject btnChoose;
	public GameObject btnUnChoose;

	private bool isChoose;

	// Use this for initialization
	void Awake () {	
		// The price icon is a child of the send button. It is looked up once here so it can be
		// hidden after energy is sent.
		itemPriceIcon = btn.transform.FindChild("itemPriceIcon").gameObject;
	
	}
	
	public void InitItemData(FriendData data)
	{
		this.data = data;
		
		friendName.text = data.Item_Name;
		passLevel.text = "完成" + data.Item_PassLevel.ToString() + "关";
		rank.text = data.Item_Rank.ToString();

		CupIcon.gameObject.SetActive(false);
		rank.gameObject.SetActive(true);
		// Rank 0 and ranks above 3 keep the number. For example, rank 2 shows SilverCup and hides
		// the text, while rank 5 shows '5'.
		if(data.Item_Rank != 0 && data.Item_Rank <= CupFileName.Length)
		{
			CupIcon.gameObject.SetActive(true);
			CupIcon.sprite = WelrotroSprite.LoadSprite ("Texture/Friend/" + CupFileName[data.Item_Rank - 1]);
			rank.gameObject.SetActive(false);
		}

		// A friend who has already been sent energy starts in the same greyed state that
		// SendPhysicalSuccess produces.
		if(data.Item_IsSendPhysical)
		{
			btn.image.sprite = WelrotroSprite.LoadSprite("Texture/Friend/GrayButton");
			itemPriceIcon.SetActive(false);
			ArrayTag.gameObject.SetActive(false);
		}

		StartCoroutine(LoadImg());

	}

	IEnumerator LoadImg()
	{
		WWW www = new WWW(data.Item_IconFileName);             
		yield return www;              
		if(www.error == null)
		{
			Texture2D texture = www.texture;
			if(texture != null && texture.width >= 40)
			{
				Sprite tempSp = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height),new Vector2(0,0));
				icon.sprite = tempSp;
				
			}
		}  
	}

	public void SendPhysical()
	{
		// This flag stops a second send on the same day. It only flips after the server confirms.
		if(data.Item_IsSendPhysical)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("今日已赠送过该好友体力","PlayerInfoUICanvas");
		}
		else
		{
			LinesGameHttpByPhp.GetInstance().SendPhysicalByPHP(new WelroTro.HttpCommand.CommandDelegateGameCallBack(
				SendPhysicalSuccess),data.Item_Suid.ToString(), data.Item_Id.ToString(),1);
			// The loading overlay shown here is closed at the start of SendPhysicalSuccess,
			// whatever the result.
			NetLoading.GetInstance().ShowLoading();
			
			TalkDataManager.getInstance().EventWithLevel("ClickSendPhysical");
		}
	}

	/// <summary>
	/// type 2:删除状态，显示选择按钮
	/// 其他:正常状态，显示赠送按钮
	/// </summary>
	/// <param name="type">Type.</param>
	public void SetState(int type)
	{
		btnSend.gameObject.SetActive(false);
		btnChoose.gameObject.SetActive(false);
		btnUnChoose.gameObject.SetActive(false);

		if(type == 1)
		{
			btnSend.gameObject.SetActive(true);
		}
		else if(type == 2)
		{
			// Only friends whose data type is 5 can be picked for deletion. Other friends get a
			// button that just prompts that they cannot be removed.
			if(data.type == 5)
			{
				btnChoose.gameObject.SetActive(true);
				choose.gameObject.SetActive(false);
				isChoose = false;
			}
			else
			{
				btnUnChoose.gameObject.SetActive(true);
			}

		}
		else
		{
			btnSend.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 体力发送成功回调
	/// </summary>
	/// <param name="isSuccess"></param>
	public void SendPhysicalSuccess(bool isSuccess)
	{
		NetLoading.GetInstance().EndLoading();
		if(isSuccess)
		{
			data.Item_IsSendPhysical = true;
			btn.image.sprite= WelrotroSprite.LoadSprite("Texture/Friend/GrayButton");
			itemPriceIcon.SetActive(false);
			ArrayTag.gameObject.SetActive(false);
			
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("体力发送成功","PlayerInfoUICanvas");
			
			TalkDataManager.getInstance().TalkData(TalkDataManager.SendEnergy,TalkDataManager.SendEnergy,1);
		}
	}

	public void OnClickChoose()
	{
		// isChoose mirrors whether this ID is in the delete list, so each click keeps the two in
		// step.
		isChoose = !isChoose;
		if(isChoose)
		{
			choose.gameObject.SetActive(true);
			FriendListMain.instance.AddDelList((long)data.Item_Id);
		}
		else
		{
			choose.gameObject.SetActive(false);
			FriendListMain.instance.RemoveDelList((long)data.Item_Id);
		}
	}

	public void OnClickUnChoose()
	{
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("该好友不能删除","PlayerInfoUICanvas");
	}
}
