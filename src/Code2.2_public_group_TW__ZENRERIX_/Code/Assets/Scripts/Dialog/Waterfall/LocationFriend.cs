/*
 * Lists nearby players. It requests the list on start and again on each search click, then
 * rebuilds the grid with one LocationFriendItem per returned FriendData.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro;

public class LocationFriend : MonoBehaviour {

	public UIGridPanel FriendGrid;
	
	// Use this for initialization
	void Start () {

		RQOrderGetLocationFriendList rq = new RQOrderGetLocationFriendList();
		HttpManager.GetInstance().SendPost(rq, new RPOrderGetLocationFriendList(new WelrotroGameLayerDelegate(AddFriendCallBack)), true);
	}
	
	public void OnClickSearch()
	{
		RQOrderGetLocationFriendList rq = new RQOrderGetLocationFriendList();
		HttpManager.GetInstance().SendPost(rq, new RPOrderGetLocationFriendList(new WelrotroGameLayerDelegate(AddFriendCallBack)), true);
	}
	
	void AddFriendCallBack(bool isSuccess ,params object[] objs)
	{
		if(isSuccess)
		{
			// The first callback argument must be a List<FriendData>; the as-cast gives null for
			// anything else.
			List<FriendData> datalist = objs[0] as List<FriendData>;
			FriendData data;
			Transform item = null;
			
			// Clearing first means each search replaces the rows instead of adding to them.
			FriendGrid.CleanElement();
			for(int i = 0; i < datalist.Count; i++)
			{
				data = datalist[i];
				item = FriendGrid.AddElementHeight();
				LocationFriendItem fItem = item.GetComponent<LocationFriendItem>();
				fItem.InitItemData(data);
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
