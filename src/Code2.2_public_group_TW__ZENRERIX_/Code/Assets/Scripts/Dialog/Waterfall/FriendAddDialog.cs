/*
 * Shows a searched player's ID, name, cleared level count and downloaded avatar, and sends an
 * add-friend request; the dialog closes once the server reports success.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;

public class FriendAddDialog : MonoBehaviour {

	public Text userID; //玩家ID
	public Text Name;
	public Text Pass;
	public Image Icon;
	private FriendData data;

	void Start () {	
	}

	public void Init(FriendData data)
	{
		this.data = data;
		userID.text = "玩家ID: " + data.Item_Id.ToString();
		Name.text = data.Item_Name;
		Pass.text = "完成" + data.Item_PassLevel.ToString() + "关";

		StartCoroutine(LoadImg()); 
	}

	IEnumerator LoadImg()
	{
		WWW www = new WWW(data.Item_IconFileName);             
		yield return www;              
		if(www.error == null)
		{
			Texture2D texture = www.texture;
			// Images narrower than 40 pixels are ignored and the current sprite stays. The pivot
			// (0,0) is the sprite's bottom-left corner.
			if(texture != null && texture.width >= 40)
			{
				Sprite tempSp = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height),new Vector2(0,0));
				Icon.sprite = tempSp;
				
			}
		}  
	}
	
	public void OnClickAdd()
	{
		if(userID.text.Trim() != string.Empty)
		{
			RQOrderAddFriend rq = new RQOrderAddFriend(data.Item_Id.ToString());
			HttpManager.GetInstance().SendPost(rq, new RPOrderAddFriend(new WelrotroGameLayerDelegate(AddFriendCallBack)), true);
		}
	}
	
	public void AddFriendCallBack(bool isSuc ,params object[] objs)
	{
		if(isSuc)
		{
			// On failure the dialog stays open, so the player can try again.
			OnClickCancle();
		}
	}
	
	public void OnClickCancle()
	{
		if(gameObject != null)
		{
			Destroy(gameObject);
		}		
	}
}
