/*
 * Runs the window where the player picks friends to ask for energy and sends the request. After a
 * short delay, Init lists the friends not yet asked, groups their item prefabs twelve to a page
 * under Sliding, and keys each page object by its 1-based number in pageChoose. Items report
 * clicks through the static instace, which updates choose and the select-all marker for the
 * current page. SetButtonState records the current page and toggles the arrows. SendPhysical
 * gathers checked items across every page and sends one request; on success it marks those friends
 * as asked and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using WelroTro.HttpCommand;
using WelroTro;

/// <summary>
/// [向好友索要体力UI控制类]
/// </summary>
public class AskEnergyBoard : MonoBehaviour 
{
	public Text chooseNum;			//已选数量
	public Text totalNum;			//总数量
	public Transform leftButton;				//向左按钮
	public Transform leftDrakButton;			//向左变暗按钮
	public Transform rightButton;				//向右按钮
	public Transform righhtDarkButton;			//向右变暗按钮
	public Image chooseState;					//好友列表状态
	
	private int total = 0;			//总数量
	private int choose = 0;			//选中数量
	private int page = 0;           //总页数
	public Transform Sliding;          //活动改变的父物体
	public GameObject askItemPrefab;
	public GameObject ItemPage;

	/// <summary>
	/// Page count and item grouping in Init are both derived from this per-page size.
	/// </summary>
	private int OnePageShowNum = 12;
	private int maxSendNum = 30;
	private int curPage = 1;

	List<AskEnergyItem> items = new List<AskEnergyItem>();

	Dictionary<string, GameObject> pageChoose = new Dictionary<string, GameObject>();   

	public static AskEnergyBoard instace = null;

    private void Awake()
    {
        // Set in Awake so items created later by Init can reach the board; cleared in OnDestroy.
        instace = this;
    }

    private void Start()
	{
		StartCoroutine(Init());
	}

	IEnumerator Init()
	{
		yield return new WaitForSeconds(0.4f);
		List<FriendData> friendList = FriendDataList.GetInstance().GetNotAskEneryFriendDataList();
		total = friendList.Count;
		chooseNum.text = "(已选" + choose + ")";

		int tempNum = total / OnePageShowNum;  
		int tempNum1 = total % OnePageShowNum;
        // Rounds up: 25 friends give 2 full pages plus a remainder, so page is 3; with 0 friends,
        // page is 0.
        page = (tempNum1 == 0) ? tempNum : tempNum + 1;

        var tempPage = Sliding.parent.GetComponent<EnergyPage>();
        tempPage.pageMax = page;
        tempPage.SetPageText();
        if (friendList.Count > 0)
        {
            var sizeDelta = Sliding.GetComponent<RectTransform>().sizeDelta;
            // Widens the scroll content by 776 per page so every page fits side by side.
            Sliding.GetComponent<RectTransform>().sizeDelta = new Vector2(page * 776, sizeDelta.y);        //改变父物体宽

            string pagecount = string.Empty;   //临时存储每页名字
            var tempPageCount = 1;

            for (var i = 0; i < friendList.Count; ++i)
            {
                var tempCount = i % OnePageShowNum;
                GameObject go = null;
                // Every twelfth friend, starting at index 0, opens a new page object, and
                // pagecount names the page that the following items join; indices 12 to 23 go to
                // page "2".
                if (tempCount == 0)
                {
                    go = Instantiate(ItemPage) as GameObject;
                    if (go != null)
                    {
                        go.transform.SetParent(Sliding);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localEulerAngles = Vector3.zero;
                        var key = tempPageCount.ToString();
                        pagecount = key;
                        tempPageCount++;
                        if (!pageChoose.ContainsKey(key))
                            pageChoose.Add(key, go);
                    }
                }
                if (pageChoose.ContainsKey(pagecount) && pageChoose[pagecount] != null)
                {
                    var eneryItem = Instantiate(askItemPrefab) as GameObject;
                    if (eneryItem != null)
                    {
                        eneryItem.transform.SetParent(pageChoose[pagecount].transform);
                        eneryItem.transform.localScale = Vector3.one;
                        eneryItem.transform.localPosition = Vector3.zero;
                        eneryItem.transform.localEulerAngles = Vector3.zero;

                        var askItem = eneryItem.GetComponent<AskEnergyItem>();
                        askItem.Init(friendList[i]);
                    }
                }

            }
        }

		// Starts on page 1 and refreshes the arrows; the next line then hides the select-all
		// marker whatever GetAllState returned.
		SetButtonState(1);
		chooseState.gameObject.SetActive(false);
	}

	//修改并显示数量
	public void SetChooseNum(bool type)
	{
		if (type)
            choose++;
		else
            choose--;
        // Keeps the count from going below zero when deselects outnumber selects.
        if (choose < 0)
            choose = 0;

		UpdateChooseNum();
        chooseState.gameObject.SetActive(GetAllState());
	}

    void UpdateChooseNum()
    {
        chooseNum.text = "(已选" + choose + ")";
    }

	//按下关闭事件
	public void ClickButtonClose()
	{
		Close();
		TalkDataManager.getInstance().EventWithLevel("ClickAskEnergy_ButtonClose");
	}

	//获取页面状态
	bool GetAllState()
	{
		//获取当前页物体
		bool tempState = false;
		GameObject curPageObj = null;
		// A missing page object, or a page with no items, counts as all selected.
		if (pageChoose.ContainsKey(curPage.ToString()))
		{
			curPageObj = pageChoose[curPage.ToString()];
		}
		if (curPageObj != null)
		{
			//所有物体是否选中
			AskEnergyItem[] items = curPageObj.GetComponentsInChildren<AskEnergyItem>();
			for (int i = 0; i < items.Length; i++)
			{
				if (!items[i].Choose.gameObject.activeSelf)
					return false;
			}
		}
		return true;
	}

	//选中全部Button事件
	public void ClickChooseAll()
	{
		// Toggles the marker first, then applies its new state to items on the current page only;
		// choose is recounted over all pages, so selections on other pages stay counted.
		chooseState.gameObject.SetActive(!chooseState.gameObject.activeSelf);

		GameObject curPageObj = null;
		if (pageChoose.ContainsKey(curPage.ToString()))
		{
			curPageObj = pageChoose[curPage.ToString()];
		}
		if (curPageObj != null)
		{
			SetPageItemState(curPageObj, chooseState.gameObject.activeSelf);
			choose = GetAllChooseItem().Count;
			UpdateChooseNum();
		}
		TalkDataManager.getInstance().EventWithLevel("ClickAskEnergy_ChooseAll");
	}

	void SetPageItemState(GameObject go, bool state)
	{
		AskEnergyItem[] items = go.GetComponentsInChildren<AskEnergyItem>();
		for (int i = 0; i < items.Length; i++)
		{
			items[i].SetIconState(state);
		}
	}

	List<AskEnergyItem> GetAllChooseItem()
	{
		List<AskEnergyItem> items = new List<AskEnergyItem>();
		// Scans every page under Sliding, not just the current one.
		AskEnergyItem[] tempItems = Sliding.transform.GetComponentsInChildren<AskEnergyItem>();
		for (int i = 0; i < tempItems.Length; i++)
		{
			if (tempItems[i].Choose.gameObject.activeSelf)
			{
				items.Add(tempItems[i]);
			}
		}
		return items;
	}
	//向左键事件
	public void ClickButtonDarkLeft()
	{
	}
	//向右键事件
	public void ClickButtonDarkRight()
	{
	}
	//单击发送事件
	public void ClickButtonSend()
	{
		SendPhysical();
		TalkDataManager.getInstance().EventWithLevel("ClickAskEnergy_ButtonSend");
	}
	//发送体力
	public void SendPhysical()
	{
		items = GetAllChooseItem();
		// Both lists start as null, so concatenation yields plain comma-separated strings such as
		// "5,8". With no selection they stay null and nothing is sent.
		string suidList = null;
		string idList = null;
		for (int i = 0; i < items.Count; i++)
		{
			if (i < items.Count - 1)
			{
				suidList = suidList + items[i].friendData.Item_Suid + ",";
				idList = idList + items[i].friendData.Item_Id + ",";
			}
			else
			{
				suidList += items[i].friendData.Item_Suid;
				idList += items[i].friendData.Item_Id;
			}
		}
		if (suidList != null)
		{
			// The items field keeps this selection so SendPhysicalSuccess can mark the same
			// friends.
			LinesGameHttpByPhp.GetInstance().SendPhysicalByPHP(SendPhysicalSuccess, suidList, idList, 2);
			NetLoading.GetInstance().ShowLoading();
		}
	}
	//发送体力成功回调
	public void SendPhysicalSuccess(bool isSuccess)
	{
		// The overlay shown by SendPhysical ends whatever the result; on failure the window stays
		// open.
		NetLoading.GetInstance().EndLoading();
		if (isSuccess)
		{
			for (int i = 0; i < items.Count; i++)
			{
                items[i].friendData.Item_IsAskPhysical = true;
			}
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("发送成功", "PlayerInfoUICanvas");
			Close();
		}
		else
		{
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("发送失败", "PlayerInfoUICanvas");
		}
	}
	//设置按钮的状态
	public void SetButtonState(int curIndex)
	{
		// The right arrow is live only while curIndex is below the page count, and the left only
		// beyond page 1; with 0 pages both show dark.
		if (curIndex < page)
		{
			rightButton.gameObject.SetActive(true);
			righhtDarkButton.gameObject.SetActive(false);
		}
		else
		{
			rightButton.gameObject.SetActive(false);
			righhtDarkButton.gameObject.SetActive(true);
		}
		if (curIndex > 1)
		{
			leftButton.gameObject.SetActive(true);
			leftDrakButton.gameObject.SetActive(false);
		}
		else
		{
			leftButton.gameObject.SetActive(false);
			leftDrakButton.gameObject.SetActive(true);
		}

		curPage = curIndex;
		chooseState.gameObject.SetActive(GetAllState());
	}

	//关闭界面
	void Close()
	{
		Destroy(this.gameObject);
	}

	void OnDestroy()
	{
        instace = null;
        // The AskEnergy asset is released only when BuyEnergyBoard.instance is null.
        if (BuyEnergyBoard.instance == null)
            AssetResources.instance.RemoveUseAsseteName("common/AskEnergy");
    }

}
