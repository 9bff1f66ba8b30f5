/*
 * Runs the friend panel. On start it requests the friend list; the callback fills the player's own
 * row, then asks for send marks before Layout builds one FriendItem per friend. Mode buttons
 * (main, add, delete) also switch every row's state, and rows in delete mode collect IDs into
 * delList, which OnDeleteCofirm sends to the server. The Android escape handler pushed on start is
 * popped on destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.PlayerData;

public class FriendListMain : MonoBehaviour {

	public MyItem MyItem;
	public UIGridPanel FriendGrid;
	public GameObject GoToMailPanelBtn;
	public GameObject Image;
	public GameObject BtnMain;
	public GameObject BtnAdd;
	public GameObject BtnDelete;
	public GameObject AddFriendMain;
	public static FriendListMain instance;

	/// <summary>
	/// IDs of friends picked for deletion, held as boxed longs with no duplicates; readers cast
	/// them back with (long).
	/// </summary>
	private ArrayList delList;

	void Start () {
		instance = this;
		delList = new ArrayList();
		NetLoading.GetInstance().ShowLoading();
		RQOrderGetFriendList rq = new RQOrderGetFriendList();
		HttpManager.GetInstance().SendPost(rq, new RPOrderGetFriendList(new WelrotroGameLayerDelegate(LayoutMyItem)), true);
		
		KeyManager.GetInstance().PushEscapeDelegate(new KeyManager.AndroidEscapeAction(Close));

		TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowFriend);		
		
		// Passing false sets only the main-mode buttons, because no rows exist yet.
		SetFriendType(1, false);
	}
	
	void OnDestroy()
	{
		KeyManager.GetInstance().PopEscapeDelegate(new KeyManager.AndroidEscapeAction(Close));
		
		AssetResources.instance.RemoveUseAsseteName("common/FriendPanelPrefab");
		instance = null;
	}

	void LayoutMyItem(bool isSuccess, params object[] objs)
	{
		// Layout closes this overlay once the rows are built.
		NetLoading.GetInstance().ShowLoading();
		MyItem.InitItemData(FriendDataList.GetInstance().MyFriend, (FriendDataList.GetInstance().IsAccept));

		LinesGameHttpByPhp.GetInstance().GetSendMailMarkByPHP(new WelroTro.HttpCommand.CommandDelegateGameCallBack(Layout));
	}

	void Layout(bool isSuccess)
	{
		MyItem.isAccept = FriendDataList.GetInstance().IsAccept;
		MyItem.ShowWsitch(FriendDataList.GetInstance().IsAccept);
		
		FriendData data;
		Transform item = null;
		// Old rows are removed first, so repeated layouts do not stack duplicates.
		FriendGrid.CleanElement();
		
		for(int i = 0; i < FriendDataList.GetInstance().Friendlist.Count; i++)
		{
			data = (FriendData)FriendDataList.GetInstance().Friendlist[i];
			// When the player has a channel SUID, the friend with that SUID is the player and is
			// skipped; an empty SUID lists everyone. channelSUID must parse as a long.
			if(PlayerInfo.instance.playerData.channelSUID != string.Empty)
			{
				if(data.Item_Suid == long.Parse(PlayerInfo.instance.playerData.channelSUID) )
				{
					continue;
				}
				else
				{
					item = FriendGrid.AddElementHeight();
					FriendItem fItem = item.GetComponent<FriendItem>();
					fItem.InitItemData(data);
				}
			}
			else
			{
				item = FriendGrid.AddElementHeight();
				FriendItem fItem = item.GetComponent<FriendItem>();
				fItem.InitItemData(data);
			}
		}
		NetLoading.GetInstance().EndLoading();
	}

	public void Close()
	{
		TalkDataManager.getInstance().EventWithLevel("CloseFriendPanel");
		
		Destroy(gameObject);
	}

	public void GoToMailPanel()
	{
		Destroy(gameObject);
		MainMap_Change.changeInstance.MailPanelPrefabButtonOnClickCoroutine();
		NetLoading.GetInstance().ShowLoading();
		
		TalkDataManager.getInstance().EventWithLevel("ClickGoToMailPanel");
	}

	/// <summary>
	/// 添加删除玩家ID
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void AddDelList(long id)
	{
		// Contains and Remove compare boxed values, and a boxed int never equals a boxed long, so
		// callers pass longs.
		if(!delList.Contains(id))
		{
			delList.Add(id);
		}
	}

	/// <summary>
	/// 移除删除玩家ID
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void RemoveDelList(long id)
	{
		if(delList.Contains(id))
		{
			delList.Remove(id);
		}
	}

	/// <summary>
	/// Type 1 is main, 2 is add, 3 is delete (rows switch to state 2), and any other value is main.
	/// For example, SetFriendType(3) shows BtnDelete and puts every row into selection mode.
	/// </summary>
	public void SetFriendType(int type, bool isInitItem = true)
	{
		BtnMain.gameObject.SetActive(false);
		BtnAdd.gameObject.SetActive(false);
		BtnDelete.gameObject.SetActive(false);

		int itemState = 1;

		if(type == 1)
		{
			BtnMain.gameObject.SetActive(true);
		}
		else if(type == 2)
		{
			BtnAdd.gameObject.SetActive(true);
		}
		else if(type == 3)
		{
			BtnDelete.gameObject.SetActive(true);
			itemState = 2;
		}
		else
		{
			BtnMain.gameObject.SetActive(true);
		}

		if(isInitItem)
		{
			SetItemState(itemState);
		}
	}

	/// <summary>
	/// 批量修改item状态
	/// </summary>
	/// <param name="type">Type.</param>
	public void SetItemState(int type)
	{
		FriendItem[] items = FriendGrid.gameObject.GetComponentsInChildren<FriendItem>();
		for(int i = 0; i < items.Length; i++)
		{
			items[i].SetState(type);
		}
	}

	public void OnClickMainAdd()
	{
		SetFriendType(2);
	}

	public void OnClickAddFriend()
	{
		GameObject go = Instantiate(AddFriendMain) as GameObject;
		go.transform.parent = this.gameObject.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		go.transform.localEulerAngles = Vector3.zero;
	}

	public void OnClickDeleteFriend()
	{
		SetFriendType(3);
	}

	public void OnClickCancle()
	{
		// Leaving delete mode drops all picks and returns to add mode, not main.
		delList.Clear();
		SetFriendType(2);
	}

	public void OnDeleteCofirm()
	{
		if(delList == null || delList.Count == 0)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("请选择需要删除的好友", "PlayerInfoUICanvas");
			return;
		}
		RQOrderDeleteFriend rq = new RQOrderDeleteFriend(delList);
		HttpManager.GetInstance().SendPost(rq, new RPOrderDeleteFriend(new WelrotroGameLayerDelegate(DelFriendCallBack)), true);
	}

	public void DelFriendCallBack(bool isSuc ,params object[] objs)
	{
		if(isSuc)
		{
			// For each deleted ID, the cached friend list drops the entry and every matching row
			// is destroyed. The picks are cleared only on success, so a failed request keeps them.
			for(int i = 0; i < delList.Count; i++)
			{
				FriendDataList.GetInstance().RemoveFriendDataByID((long)delList[i]);
				
				FriendItem[] items = FriendGrid.gameObject.GetComponentsInChildren<FriendItem>();
				for(int j = 0; j < items.Length; j++)
				{
					if(items[j].data.Item_Id == (long)delList[i])
					{
						Destroy(items[j].gameObject);
					}
				}
			}
			delList.Clear();
		}
	}

	public void AskFriendPhysical()
	{
		// The energy request UI is opened under this panel's parent before the panel itself is
		// destroyed.
		AskEnergyManager.Instance.AskForEnergy(this.transform.parent);
		Destroy(gameObject);
		TalkDataManager.getInstance().EventWithLevel("AskFriendPhysical");
	}

}
