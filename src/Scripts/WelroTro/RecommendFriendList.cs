using UnityEngine;
using System.Collections;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro.Data.PlayerData;


/// <summary>
/// The players offered to be added as friends (the server's add-friend list), shown with FriendOnes lines.
/// </summary>
public class RecommendFriendList : MonoBehaviour {

	public Transform friendOnesTrans;
	public Transform friendOnesParentTrans;

	public void GetRecommendFriendList()
	{
		LinesGameHttp.GetInstance().GetAddFriend(ShowRecommendFriend, PlayerInfo.instance.playerData.playerID);
	}

	public void ShowRecommendFriend()
	{
		ArrayList list = HttpFriendDataList.GetInstance().addFriendList;

		int destroyNum = friendOnesParentTrans.childCount - list.Count;
		destroyNum = Mathf.Max(0, destroyNum);
		for (int i = friendOnesParentTrans.childCount - destroyNum; i < friendOnesParentTrans.childCount; i++)
		{
			Destroy(friendOnesParentTrans.GetChild(i).gameObject);
		}

		int listCount = Mathf.Min(10, list.Count);
		for (int i = 0; i < listCount; i++)
		{
			Transform tt;
			if (i >= friendOnesParentTrans.childCount)
			{
				tt = Instantiate(friendOnesTrans) as Transform;
				tt.parent = friendOnesParentTrans;
				tt.localScale = new Vector3(1f, 1f, 1f);
				tt.gameObject.SetActive(true);
			}
			else
			{
				tt = friendOnesParentTrans.GetChild(i);
			}
			FriendOnes friendOnes = tt.GetComponent<FriendOnes>();
			friendOnes.friendData = (HttpFriendData)list[i];
			friendOnes.ReloadShow();
		}
	}
}
