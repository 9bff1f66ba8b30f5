/*
 * Searches for a player by typed ID. When the server finds one, it opens a FriendAddDialog filled
 * with the result under the add-friend root.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;

public class SearchFriend : MonoBehaviour {

	public InputField input;

	void Start () {	
	}

	public void OnClickSearch()
	{
		// Empty input and the player's own ID are rejected locally with a prompt, before any
		// request is sent.
		if(input.text == null || input.text.Trim() == string.Empty || input.text.Trim().Equals(PlayerInfo.instance.playerData.playerID.ToString()))
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("请输入正确玩家ID", "PlayerInfoUICanvas");
			return;
		}
		
		RQOrderSearchFriend rq = new RQOrderSearchFriend(input.text);
		HttpManager.GetInstance().SendPost(rq, new RPOrderSearchFriend(new WelrotroGameLayerDelegate(SearchCallBack)), true);
	}
	
	public void SearchCallBack(bool isSuc ,params object[] objs)
	{
		// If the add-friend root was closed while the request was pending, its instance is null
		// and no dialog opens.
		if(isSuc && AddFriendMain.instance != null && AddFriendMain.instance.AddFriendDialog != null)
		{
			GameObject go = Instantiate(AddFriendMain.instance.AddFriendDialog) as GameObject;
			go.transform.parent = AddFriendMain.instance.gameObject.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero; 
			go.transform.localEulerAngles = Vector3.zero; 
			
			FriendAddDialog friendAdd = go.GetComponent<FriendAddDialog>();
			if(friendAdd != null && objs != null && objs.Length > 0)
			{
				FriendData data = objs[0] as FriendData;
				friendAdd.Init(data);
			}
		} 
	}
	
	public void OnClickClose()
	{
		if(gameObject != null)
		{
			Destroy(gameObject);
		}
	}
}
