/*
 * Runs a mail window with three tabs: system mail, friend mail and friend requests. Each tab is
 * backed by a list in the MailDataList singleton; a LinesGameHttpByPhp request refills that list,
 * and its callback rebuilds the matching grid. OpenMailPanel sets curMailType right after
 * instantiating, so Start's InitPanel fetches and selects that tab first. Item actions store the
 * clicked row in a tmpCurItem field, send a request, and on success the bool callback removes or
 * destroys that row and recomputes the tab's red dot. The static red-dot flags outlive any one
 * panel, so a new instance shows the last values in ReadTagsInit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;
public class MailPanel : MonoBehaviour
{

    //************************系統郵件********************
    //邮件Grid
    public GameObject SystemGridPanel;
    /// <summary>
    /// Filled in Start from the tab panels. Each Init...UILayout method clears one of these grids
    /// and refills it from its list.
    /// </summary>
    private UIGridPanel SystemGrid;
    //好友郵件Grid
    public GameObject FriderGridPanel;
    private UIGridPanel FriderGrid;
    //添加好友郵件Grid
    public GameObject AddFriendGridPanel;
    private UIGridPanel AddFriendGrid;
    /// <summary>
    /// The tab panel that is currently visible. Every layout method hides it before activating its
    /// own panel, so switching tabs leaves one grid panel shown.
    /// </summary>
    private GameObject curGrid;
    //无邮件提示
    public GameObject NoMail;
    /// <summary>
    /// Static 0/1 red-dot flags. The ...ReadTagsEvent methods write them, and ReadTagsInit applies
    /// them when a new panel starts.
    /// </summary>
    public static int FriendMailRedTag = 0;
    public static int AddFriendRedTag = 0;
    //系统邮件红点
    public static int SystemMailRedTag = 0;
    //按钮集合
    private ShopTypeBtn[] TopBtns;
    /// <summary>
    /// Scene object hidden in Start and shown again in BackMapsences; it stays null when the scene
    /// has no object of that name.
    /// </summary>
    private GameObject acitveFalse;
    private ReadTag[] redTags;


    /// <summary>
    /// Set by OpenMailPanel before Start runs, then read once by InitPanel.
    /// </summary>
    public MailType curMailType;
    /// <summary>
    /// The values double as indices into TopBtns. SelectTopButton((int)curMailType) and the
    /// listeners in Start rely on System=0, Friend=1 and AddFriend=2 matching the child order of
    /// the buttons.
    /// </summary>
    public enum MailType
    {
        Type_System = 0,
        Type_Friend,
        Type_AddFriend,
    }

    //邮件打开面板
    private GameObject curMailNormalOpenPanel;
    //记录一些东西
    private MailItem tmpCurItem;
    /// <summary>
    /// tmpCurItem, this field and tmpCurItem3 hold the row whose request is in flight. The bool
    /// callbacks receive no item, so each one reads the field that its request method set.
    /// </summary>
    private FriendMailItem tmpCurItem2;
    private AddFriendItem tmpCurItem3;

    /// <summary>
    /// Needs a GameObject named PlayerInfoUICanvas in the scene. Loads the panel prefab from
    /// Resources and places it under that canvas at unit scale and local origin.
    /// </summary>
    public static void OpenMailPanel(MailType type)
    {
        RectTransform promptTrans = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();
        GameObject tempObj        = Resources.Load("Prefabs/Mail/MailPanel") as GameObject;
        GameObject panelPrefab    = Instantiate(tempObj) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.transform);
        panelPrefab.transform.localScale    = new Vector3(1, 1, 1);
        panelPrefab.transform.localPosition = Vector3.zero;
        RectTransform rc                    = panelPrefab.transform as RectTransform;
        rc.sizeDelta                        = (panelPrefab.transform as RectTransform).sizeDelta;

        // This runs before the new panel's Start, so InitPanel opens this tab rather than the
        // default System value.
        panelPrefab.GetComponent<MailPanel>().curMailType = type;
    }

    /// <summary>
    /// Caches the grids, buttons and red tags, applies the stored red-dot flags, hides the scene
    /// object, loads the initial tab, and wires the three tab buttons and the escape key.
    /// </summary>
    private void Start()
    {
        //系统
        SystemGrid = SystemGridPanel.GetComponentInChildren<UIGridPanel>();
        // The grid is fetched before its panel is deactivated, because GetComponentInChildren
        // without includeInactive skips inactive objects.
        SystemGridPanel.SetActive(false);
        //好友
        FriderGrid = FriderGridPanel.GetComponentInChildren<UIGridPanel>();
        FriderGridPanel.SetActive(false);
        //添加好友
        AddFriendGrid = AddFriendGridPanel.GetComponentInChildren<UIGridPanel>();
        AddFriendGridPanel.SetActive(false);
        //按钮
        TopBtns = this.GetComponentsInChildren<ShopTypeBtn>();
        //红点
        redTags = this.GetComponentsInChildren<ReadTag>();

        ReadTagsInit();

        // Hidden while the mail window is open, and shown again in BackMapsences.
        acitveFalse = GameObject.Find("DaDiTu 1");
        if (acitveFalse != null)
        {
            acitveFalse.SetActive(false);
        }

        //Init
        InitPanel();

        //事件绑定
        Button btn = null;
        //System
        ShopTypeBtn type = TopBtns[0];
        // Each tab click highlights its button with the click sound, shows the loading overlay and
        // refetches that tab's list. The fetch callback ends the overlay and rebuilds the grid.
        // Index 0 here must match MailType.Type_System.
        btn = type.GetComponent<Button>();
        btn.onClick.AddListener(delegate()
        {
            SelectTopButton(0,false);            
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetMailListByPHP(InitSystemData);
            TalkDataManager.getInstance().EventWithLevel("ClickSystemMail");
        });
        //Friend
        type = TopBtns[1];
        btn = type.GetComponent<Button>();
        btn.onClick.AddListener(delegate()
        {
            SelectTopButton(1,false);
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetFriendMailListByPHP(InitFirendData);
            TalkDataManager.getInstance().EventWithLevel("ClickFriendMail");
        });
        //AddFriend
        type = TopBtns[2];
        btn = type.GetComponent<Button>();
        btn.onClick.AddListener(delegate()
        {
            SelectTopButton(2,false);
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetAddFriendMailListByPHP(InitAddFirendData);
        }); 

        // The escape key closes the window. OnDestroy pops this same delegate, so the push and pop
        // stay paired even if the panel is destroyed by other means.
        KeyManager.GetInstance().PushEscapeDelegate(BackMapsences);

        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowMail, 0);
    }

    /// <summary>
    /// Runs on every destruction path, including BackMapsences. It releases the bundle name and
    /// unregisters the escape handler.
    /// </summary>
    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName("common/MailPanel");
        KeyManager.GetInstance().PopEscapeDelegate(BackMapsences);
    }

    /// <summary>
    /// Fetches the list for the requested tab and highlights it without a sound (isInit true). The
    /// matching Init...Data callback later ends the loading overlay and builds the grid.
    /// </summary>
    public void InitPanel()
    {
        if(curMailType == MailType.Type_System)
        {
            LinesGameHttpByPhp.GetInstance().GetMailListByPHP(InitSystemData);
        }
        else if(curMailType == MailType.Type_Friend)
        {
            LinesGameHttpByPhp.GetInstance().GetFriendMailListByPHP(InitFirendData);
        }
        else if(curMailType == MailType.Type_AddFriend)
        {
            LinesGameHttpByPhp.GetInstance().GetAddFriendMailListByPHP(InitAddFirendData);
        }

        //界面选择Tab
        SelectTopButton((int)curMailType,true);
        //打开面板默认读取了一遍服务器数据
        NetLoading.GetInstance().ShowLoading();
    }

    //******************System*******************
    public void InitSystemData(bool isSuccess)
    {
        // The grid is rebuilt whether or not the request succeeded, from whatever Maillist holds
        // at that moment.
        NetLoading.GetInstance().EndLoading();
        InitSystemUILayout();
    }

    /// <summary>
    /// Rebuilds the system grid with one MailItem row per Maillist entry. NoMail is shown exactly
    /// when the list is empty; for example, 0 entries gives an empty grid with NoMail visible.
    /// </summary>
    public void InitSystemUILayout()
    {
        if (curGrid != null)
            curGrid.SetActive(false);

        curGrid = SystemGridPanel;
        curGrid.SetActive(true);

        SystemGrid.CleanElement();
        for (int i = 0; i < MailDataList.GetInstance().Maillist.Count; i++)
        {
            MailData data = MailDataList.GetInstance().Maillist[i] as MailData;
            Transform trans = SystemGrid.AddElementHeight();
            MailItem item = trans.GetComponent<MailItem>();
            item.InitItemData(data);
            // item is declared inside the loop, so each closure captures its own row, and a click
            // opens that row's mail.
            item.btn.onClick.AddListener(delegate()
            {
                PopOpenSystemPanel(item);
            });
        }

        if (MailDataList.GetInstance().Maillist.Count > 0)
        {
            NoMail.SetActive(false);
        }
        else
        {
            NoMail.SetActive(true);
        }
    }

    /// <summary>
    /// State_Normal and State_NormalOpen mail get the plain reading panel; every other status, such
    /// as State_Add or State_AddOpen, gets the attachment panel. ItemOpen runs right after the
    /// coroutine starts, so the row's icon switches to its opened look before the panel has loaded.
    /// </summary>
    public void PopOpenSystemPanel(MailItem item)
    {
        if (item.data.Item_MailStatus == MailData.MailState.State_NormalOpen || item.data.Item_MailStatus == MailData.MailState.State_Normal)
        {
            NetLoading.GetInstance().ShowLoading();
            StartCoroutine(MailNormalOpenPanelLoadResutBoardAsset("common/MailNormalOpenPanel", "MailNormalOpenPanel", item));
        }
        else
        {
            NetLoading.GetInstance().ShowLoading();
            StartCoroutine(MailAttachmentOpenPanelLoadResutBoardAsset("common/MailAttachmentOpenPanel", "MailAttachmentOpenPanel", item));
        }

        item.ItemOpen();
   }

    /// <summary>
    /// Waits one frame at a time until AssetResources reports the bundle request done, then
    /// instantiates the prefab under PlayerInfoUICanvas. It stores the panel in
    /// curMailNormalOpenPanel, fills it from the mail and asks the server to mark the mail opened.
    /// </summary>
    IEnumerator MailNormalOpenPanelLoadResutBoardAsset(string assetName, string prefabName, MailItem item)
        {
               string AssetName = assetName;

               AssetResources.instance.LoadAssetBundleByName(AssetName);
               while (!AssetResources.instance.IsRequestDone(AssetName))
               {
                      yield return 0;
               }
               //取消异形屏界面等待动画
               NetLoading.GetInstance().EndLoading();
               GameObject tempObj = AssetResources.instance.GetContentsByMainAssete<GameObject>(AssetName, prefabName);

               RectTransform promptTrans = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();
               GameObject panelPrefab = Instantiate(tempObj) as GameObject;
               panelPrefab.transform.SetParent(promptTrans.transform);
               panelPrefab.transform.localScale = new Vector3(1, 1, 1);
               panelPrefab.transform.localPosition = new Vector3(0, 0, 0);
               // PopNormalOpenSystemCallBack reads this field, so it must be set before
               // OpenMailByPHP is called below.
               curMailNormalOpenPanel = panelPrefab;
               RectTransform rc = promptTrans.transform as RectTransform;
               rc.anchoredPosition = Vector2.zero;

               MailNormalOpenPanel normalmail = curMailNormalOpenPanel.GetComponent<MailNormalOpenPanel>();
               // If the prefab has no MailNormalOpenPanel, the panel stays up empty and no open
               // request is sent.
               if (normalmail != null)
               {
                      normalmail.InitData(item.data);

                      NetLoading.GetInstance().ShowLoading();
                      LinesGameHttpByPhp.GetInstance().OpenMailByPHP(PopNormalOpenSystemCallBack, item.data.Item_ID);
               }
                              
        }
        /// <summary>
        /// Same loading and placement steps as the plain version. Before filling the panel, it also
        /// wires the claim button to GetAttachFinish for this row, and the open request's reply
        /// goes to PopAttachOpenSystemCallBack. Both coroutines write curMailNormalOpenPanel, which
        /// the open and claim callbacks read.
        /// </summary>
        IEnumerator MailAttachmentOpenPanelLoadResutBoardAsset(string assetName, string prefabName, MailItem item)
        {
               string AssetName = assetName;

               AssetResources.instance.LoadAssetBundleByName(AssetName);
               while (!AssetResources.instance.IsRequestDone(AssetName))
               {
                      yield return 0;
               }
               //取消异形屏界面等待动画
               NetLoading.GetInstance().EndLoading();
               GameObject tempObj = AssetResources.instance.GetContentsByMainAssete<GameObject>(AssetName, prefabName);

               RectTransform promptTrans = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();
               GameObject panelPrefab = Instantiate(tempObj) as GameObject;
               panelPrefab.transform.SetParent(promptTrans.transform);
               panelPrefab.transform.localScale = new Vector3(1, 1, 1);
               panelPrefab.transform.localPosition = new Vector3(0, 0, 0);
               curMailNormalOpenPanel = panelPrefab;
               RectTransform rc = promptTrans.transform as RectTransform;
               rc.anchoredPosition = Vector2.zero;

               MailAttachmentsOpenPanel attachmail = curMailNormalOpenPanel.GetComponent<MailAttachmentsOpenPanel>();
               attachmail.GetAttachBtn.onClick.AddListener(delegate()
               {
                      GetAttachFinish(item);
               });

               attachmail.InitData(item.data);

               NetLoading.GetInstance().ShowLoading();
               LinesGameHttpByPhp.GetInstance().OpenMailByPHP(PopAttachOpenSystemCallBack, item.data.Item_ID);            
        }

    /// <summary>
    /// On success, reloads the title and content from the same MailData, calls MailCheckEvent and
    /// recomputes the system red dot. On failure, only the overlay ends and the panel stays as
    /// filled by InitData.
    /// </summary>
    public void PopNormalOpenSystemCallBack(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            MailNormalOpenPanel open = curMailNormalOpenPanel.GetComponent<MailNormalOpenPanel>();
            open.ResetData();
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			SystemMailReadTagsEvent();
        }
    }

    /// <summary>
    /// ResetData also builds the attachment grid, so the attachment icons appear only after the
    /// server confirms the open.
    /// </summary>
    public void PopAttachOpenSystemCallBack(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            MailAttachmentsOpenPanel attach = curMailNormalOpenPanel.GetComponent<MailAttachmentsOpenPanel>();
            attach.ResetData();
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			SystemMailReadTagsEvent();
        }
    }

    /// <summary>
    /// Stores the row in tmpCurItem for GetAttachFinishCallBack, then requests the attachments for
    /// that mail ID. This request does not show the loading overlay.
    /// </summary>
    public void GetAttachFinish(MailItem item)
    {
        tmpCurItem = item;

        LinesGameHttpByPhp.GetInstance().GetMailAttachByPHP(GetAttachFinishCallBack, item.data.Item_ID);      
    }

    /// <summary>
    /// On success, closes the attachment panel, destroys the row and adds each prop ID with its
    /// matching count to the player. tmpCurItem.data is still readable after Destroy because Unity
    /// defers the actual destruction until the end of the frame.
    /// </summary>
    public void GetAttachFinishCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            Destroy(curMailNormalOpenPanel);
            Destroy(tmpCurItem.gameObject);
            PlayerInfo.instance.AddInfoDataByPropID(tmpCurItem.data.Item_PropID, tmpCurItem.data.Item_PropCount);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功");
        }
    }

    /// <summary>
    /// Marks the button at index as selected and every other button as normal. isInit true skips
    /// the click sound when the window first opens. An index outside 0..TopBtns.Length-1 leaves all
    /// buttons in the normal state.
    /// </summary>
    public void SelectTopButton(int index,bool isInit)
    {
        if(!isInit)
            WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
        for(int i= 0; i < TopBtns.Length; i++)
        {
            if (i == index)
            {
                TopBtns[i].SelectState();
            }
            else
            {
                TopBtns[i].NormalState();
            }
        }
    }

    /// <summary>
    /// Does nothing when Maillist is empty, so no overlay or request is started in that case.
    /// </summary>
    public void OnyKeyAllMail()
    {
        if (MailDataList.GetInstance().Maillist.Count > 0)
        {
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetAllMailAttachAndDeleteByPHP(OnyKeyAllMailFinishCallBack);
            TalkDataManager.getInstance().EventWithLevel("OnyKeyGetAllSystemMail");
        }
    }

    /// <summary>
    /// The grid is rebuilt before the success check, so the view follows Maillist even when the
    /// request failed. Only on success are the prompt, MailCheckEvent and the red-dot recount run.
    /// </summary>
    public void OnyKeyAllMailFinishCallBack(bool isSuccess)
    {
        InitSystemUILayout();
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功");
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			SystemMailReadTagsEvent();
        }
    }

    public void OnyKeyDeleteAllMail()
    {
        if (MailDataList.GetInstance().Maillist.Count > 0)
        {
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetAllMailDeleteByPHP(DeleteAllMailFinishCallBack);
            TalkDataManager.getInstance().EventWithLevel("OnyKeyDeleteAllSystemMail");
        }
    }

    /// <summary>
    /// Same steps as OnyKeyAllMailFinishCallBack, with a different prompt.
    /// </summary>
    public void DeleteAllMailFinishCallBack(bool isSuccess)
    {
        InitSystemUILayout();
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("清理成功");
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			SystemMailReadTagsEvent();
        }
    }

    //******************Friend*******************
    public void InitFirendData(bool isSuccess)
    {
        // Like InitSystemData, this builds the friend grid whatever isSuccess is.
        NetLoading.GetInstance().EndLoading();
        InitFriendUILayout();
    }

    /// <summary>
    /// Each FriendMailItem row gets ignore, get and agree handlers, each capturing its own
    /// loop-local row. NoMail follows whether FriendMaillist is empty.
    /// </summary>
    public void InitFriendUILayout()
    {
        if (curGrid != null)
            curGrid.SetActive(false);

        curGrid = FriderGridPanel;
        curGrid.SetActive(true);

        FriderGrid.CleanElement();
        for (int i = 0; i < MailDataList.GetInstance().FriendMaillist.Count; i++)
        {
            FriendMailData data = MailDataList.GetInstance().FriendMaillist[i] as FriendMailData;
            Transform trans = FriderGrid.AddElementHeight();
            FriendMailItem item = trans.GetComponent<FriendMailItem>();
            item.InitItemData(data);
            item.IgnoreBtn.onClick.AddListener(delegate()
            {
                IgnoreCallBack(item);
            });
            item.GetBtn.onClick.AddListener(delegate()
            {
                GetCallBack(item);
            });
            item.AgreeBtn.onClick.AddListener(delegate()
            {
                AgreeCallBack(item);
            });
        }

        if (MailDataList.GetInstance().FriendMaillist.Count > 0)
        {
            NoMail.SetActive(false);
        }
        else
        {
            NoMail.SetActive(true);
        }
    }

    /// <summary>
    /// Stores the row in tmpCurItem2 for IgnoreFinish and sends that mail's Item_ID.
    /// </summary>
    public void IgnoreCallBack(FriendMailItem item)
    {
        Debuger.Log("IgnoreCallBack");
        tmpCurItem2 = item;
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().IgnoreFriendMailByPHP(IgnoreFinish, item.data.Item_ID);
    }

    /// <summary>
    /// The data is removed from FriendMaillist before the red dot is recomputed, so
    /// FriendMailReadTagsEvent counts the shorter list; removing the last entry turns the dot off.
    /// </summary>
    void IgnoreFinish(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("忽略成功");
            MailDataList.GetInstance().FriendMaillist.Remove(tmpCurItem2.data);
            Destroy(tmpCurItem2.gameObject);
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			FriendMailReadTagsEvent();
        }
    }

    /// <summary>
    /// Uses the same ignore request as a single row, but passes 0 as the ID and AllIgnoreFinish as
    /// the callback. Nothing is sent when the list is empty.
    /// </summary>
    public void AllIgnoreCallBack()
    {
        if (MailDataList.GetInstance().FriendMaillist.Count > 0)
        {
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().IgnoreFriendMailByPHP(AllIgnoreFinish, 0);
            TalkDataManager.getInstance().EventWithLevel("OnyKeyIgnoreAllFriendMail");
        }
    }

    /// <summary>
    /// Rebuilds the whole grid from FriendMaillist instead of removing rows one by one, and does so
    /// before checking success.
    /// </summary>
    public void AllIgnoreFinish(bool isSuccess)
    {
        InitFriendUILayout();
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("全部忽略成功");
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			FriendMailReadTagsEvent();
        }
    }

    public void AgreeCallBack(FriendMailItem item)
    {
        Debuger.Log("AgreeCallBack");
        tmpCurItem2 = item;
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().AgreeFriendMailByPHP(AgreeFinish, item.data.Item_ID);
    }

    /// <summary>
    /// Same steps as IgnoreFinish, but without a prompt.
    /// </summary>
    void AgreeFinish(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            MailDataList.GetInstance().FriendMaillist.Remove(tmpCurItem2.data);
            Destroy(tmpCurItem2.gameObject);
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			FriendMailReadTagsEvent();
        }
    }

    

    /// <summary>
    /// Stores the row in tmpCurItem2 for GetFinish and sends the receive request for its Item_ID.
    /// </summary>
    public void GetCallBack(FriendMailItem item)
    {
        Debuger.Log("GetCallBack");
        tmpCurItem2 = item;
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().ReceiveFriendMailByPHP(GetFinish, item.data.Item_ID);
    }

    /// <summary>
    /// Besides removing the row, this adds a count of 1 for prop ID 16 to the player locally,
    /// whatever the mail held.
    /// </summary>
    void GetFinish(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功");
            MailDataList.GetInstance().FriendMaillist.Remove(tmpCurItem2.data);
            Destroy(tmpCurItem2.gameObject);
            PlayerInfo.instance.AddInfoDataByPropID(16, 1);
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			FriendMailReadTagsEvent();
        }
    }

    /// <summary>
    /// Nothing is sent when FriendMaillist is empty; otherwise a single request covers every friend
    /// mail.
    /// </summary>
    public void AllGetCallBack()
    {
        if (MailDataList.GetInstance().FriendMaillist.Count > 0)
        {
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().AllReceiveFriendMailByPHP(AllGetFinish);
            TalkDataManager.getInstance().EventWithLevel("OnyKeyGetAllFriendMail");
        }
    }

    /// <summary>
    /// Rebuilds the grid before checking success, as AllIgnoreFinish does.
    /// </summary>
    void AllGetFinish(bool isSuccess)
    {
        InitFriendUILayout();
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("全部接受成功");
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			FriendMailReadTagsEvent();
        }
    }

    //******************Add Friend*******************
    public void InitAddFirendData(bool isSuccess)
    {
        // Builds the friend-request grid whatever isSuccess is.
        NetLoading.GetInstance().EndLoading();
        InitAddFriendUILayout();
    }

    /// <summary>
    /// Each AddFriendItem row gets ignore and agree handlers capturing its own row. NoMail follows
    /// whether AddFriendMaillist is empty.
    /// </summary>
    public void InitAddFriendUILayout()
    {
        if (curGrid != null)
            curGrid.SetActive(false);

        curGrid = AddFriendGridPanel;
        curGrid.SetActive(true);

        AddFriendGrid.CleanElement();
        for (int i = 0; i < MailDataList.GetInstance().AddFriendMaillist.Count; i++)
        {
            AddFriendMailData data = MailDataList.GetInstance().AddFriendMaillist[i] as AddFriendMailData;
            Transform trans = AddFriendGrid.AddElementHeight();
            AddFriendItem item = trans.GetComponent<AddFriendItem>();
            item.InitItemData(data);
            item.IgnoreBtn.onClick.AddListener(delegate()
            {
                AddFriendIgnoreCallBack(item);
            });
            item.AgreeBtn.onClick.AddListener(delegate()
            {
                AddFriendAgreeCallBack(item);
            });
        }

        if (MailDataList.GetInstance().AddFriendMaillist.Count > 0)
        {
            NoMail.SetActive(false);
        }
        else
        {
            NoMail.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the friend-mail actions, this sends data.FriendID rather than a mail ID.
    /// </summary>
    public void AddFriendIgnoreCallBack(AddFriendItem item)
    {
        Debuger.Log("IgnoreCallBack");
        tmpCurItem3 = item;
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().IgnoreAddFriendByPHP(AddFriendIgnoreFinish, item.data.FriendID);
    }

    /// <summary>
    /// Removes the data from AddFriendMaillist before the red-dot recount, so the dot goes off once
    /// the last request is handled.
    /// </summary>
    void AddFriendIgnoreFinish(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("忽略成功");
            MailDataList.GetInstance().AddFriendMaillist.Remove(tmpCurItem3.data);
            Destroy(tmpCurItem3.gameObject);
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			AddFriendMailReadTagsEvent();
        }
    }

    /// <summary>
    /// Stores the row in tmpCurItem3 for AddFriendAgreeFinish and sends its FriendID.
    /// </summary>
    public void AddFriendAgreeCallBack(AddFriendItem item)
    {
        Debuger.Log("AddFriendAgreeCallBack");
        tmpCurItem3 = item;
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().AgreeAddFriendByPHP(AddFriendAgreeFinish, item.data.FriendID);
    }

    /// <summary>
    /// Same steps as AddFriendIgnoreFinish, but without a prompt.
    /// </summary>
    void AddFriendAgreeFinish(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            MailDataList.GetInstance().AddFriendMaillist.Remove(tmpCurItem3.data);
            Destroy(tmpCurItem3.gameObject);
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
			AddFriendMailReadTagsEvent();
        }
    }

    /// <summary>
    /// Runs as the escape delegate. Sets bigmapminyesorno to false, destroys the window (OnDestroy
    /// then pops this delegate) and shows the hidden scene object again.
    /// </summary>
    public void BackMapsences()
    {
        MainMap_Change.changeInstance.bigmapminyesorno = false;
        Destroy(gameObject);
        if (acitveFalse != null)
        {
            acitveFalse.SetActive(true);
        }
        TalkDataManager.getInstance().EventWithLevel("CloseMailPanel");
    }


    /// <summary>
    /// Red tags are matched by GameObject name, not by order. FriendRedTag shows AddFriendRedTag,
    /// and tags with any other name are left unchanged.
    /// </summary>
    private void ReadTagsInit()
    {
        for(int i = 0; i < redTags.Length; i++)
        {
            if(redTags[i].name == "SystemMailRedTag")
            {
                redTags[i].IsActivation(SystemMailRedTag);
            }
            else if (redTags[i].name == "FriendMailRedTag")
            {
                redTags[i].IsActivation(FriendMailRedTag);
            }
            else if (redTags[i].name == "FriendRedTag")
            {
                redTags[i].IsActivation(AddFriendRedTag);
            }
        }
    }

    /// <summary>
    /// The system dot is 1 if any mail is still State_Normal or State_Add, meaning it has not been
    /// opened through ItemOpen, and 0 otherwise. For example, statuses NormalOpen, Add, Normal stop
    /// the scan at the second entry with 1. An empty list shows 0 and skips the scan.
    /// </summary>
    private void SystemMailReadTagsEvent()
    {
        for(int i = 0; i < redTags.Length; i++)
        {
            if(redTags[i].name == "SystemMailRedTag")
            {
                int ret = 0;
                if(MailDataList.GetInstance().Maillist.Count == 0)
                {
                    redTags[i].IsActivation(ret);

                    continue;
                }

                int num = 0;
                for(int j = 0; j < MailDataList.GetInstance().Maillist.Count; j++)
                {
                    MailData data = MailDataList.GetInstance().Maillist[j] as MailData;
                    if(data.Item_MailStatus == MailData.MailState.State_Normal || data.Item_MailStatus == MailData.MailState.State_Add)
                    {
                        num = 1;
                        break;
                    }
                }

                ret = num;
                SystemMailRedTag = ret;
                redTags[i].IsActivation(ret);
            }
        }
    }

    /// <summary>
    /// Any entry in FriendMaillist counts, whatever its state. For example, 3 entries give 1 and 0
    /// entries give 0.
    /// </summary>
    private void FriendMailReadTagsEvent()
    {
        for (int i = 0; i < redTags.Length; i++)
        {
            if (redTags[i].name == "FriendMailRedTag")
            {
                int ret = 0;
                if (MailDataList.GetInstance().FriendMaillist.Count > 0)
                { 
                    ret = 1;
                }
                else
                {
                    ret = 0;
                }
                FriendMailRedTag = ret;
                redTags[i].IsActivation(ret);
            }
        }
    }

    /// <summary>
    /// Same rule applied to AddFriendMaillist, for the tag named FriendRedTag.
    /// </summary>
    private void AddFriendMailReadTagsEvent()
    {
        for (int i = 0; i < redTags.Length; i++)
        {
            if (redTags[i].name == "FriendRedTag")
            {
                int ret = 0;
                if (MailDataList.GetInstance().AddFriendMaillist.Count > 0)
                {
                    ret = 1;
                }
                else
                {
                    ret = 0;
                }
                AddFriendRedTag = ret;
                redTags[i].IsActivation(ret);
            }
        }
    }
}
