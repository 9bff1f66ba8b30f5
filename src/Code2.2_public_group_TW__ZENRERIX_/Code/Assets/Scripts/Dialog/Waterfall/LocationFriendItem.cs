/*
 * One row of the nearby-player list, showing name, cleared levels and avatar. On success, its add
 * button sends a friend request and is swapped for a sent button, which only shows a prompt that
 * the request went out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;

public class LocationFriendItem : MonoBehaviour {

	public Text passLevel;
	public Text friendName;
	public Image Icon;
	public GameObject btnAdd;
	public GameObject btnSend;
	
	public FriendData data;
	
	void Start () {	
	}
	
	public void InitItemData(FriendData data)
	{
		this.data = data;
		
		friendName.text = data.Item_Name;
		passLevel.text = "完成" + data.Item_PassLevel.ToString() + "关";

		// The row is reset to the add button each time it is filled.
		btnAdd.SetActive(true);
		btnSend.SetActive(false);

		StartCoroutine(LoadImg());
	}
	
	IEnumerator LoadImg()
	{
		WWW www = new WWW(data.Item_IconFileName); 
		yield return www;              
		if(www.error == null)
		{
			Texture2D texture = www.texture;
			// Avatars narrower than 40 pixels are skipped, leaving the current sprite.
			if(texture != null && texture.width >= 40)
			{
				Sprite tempSp = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height),new Vector2(0,0));
				Icon.sprite = tempSp;
			}
		}  
	}

	public void OnClickAdd()
	{
		RQOrderAddFriend rq = new RQOrderAddFriend(data.Item_Id.ToString());
		HttpManager.GetInstance().SendPost(rq, new RPOrderAddFriend(new WelrotroGameLayerDelegate(AddFriendCallBack)), true);
	}
	
	public void AddFriendCallBack(bool isSuc ,params object[] objs)
	{
		if(isSuc)
		{
			btnAdd.SetActive(false);
			btnSend.SetActive(true);
		}
	}
	
	public void OnClickSend()
	{
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("好友请求已发送","PlayerInfoUICanvas");
	}
}
