/*
 * Shows a leaderboard for one level, with a friends tab and a country tab. Each tab's list is
 * fetched from the server once by an HTTP post and drawn as up to ten RankItem rows. Tab clicks go
 * through InitStateByType, which switches the panels, starts that tab's fetch if it has not been
 * sent yet, then updates the player's rank label and the tab buttons. On the battle win or lose
 * screens, the level id and the player's fresh score come from the parent MapLevelWin or
 * BattleFail, and the server list is merged with that score and re-ranked before display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;

public class RankBoard : MonoBehaviour 
{
    /// <summary>
    /// Filled from the children in Start. The first two get click handlers and all are restyled by
    /// SelectTopButton, so the array is null until Start has run.
    /// </summary>
    private RankBtnType[] TopBtns;
    public GameObject ObjFriend;
    public GameObject ObjCountry;
    public Transform FriendItemParent;
    public Transform CountryItemParent;
    public Text rank;
    public Text rankInfo;
    public Text tip;
    
    /// <summary>
    /// In the battle win or lose modes, Start reads the level from the parent, and each server list
    /// is re-sorted with the run's score before display.
    /// </summary>
    public RankBoardType rankBoardType;

    public static RankBoard Instance;

    /// <summary>
    /// The player's own entry from the last list searched by GetFriendRank, FriendSort or
    /// CountrySort. It is shared by both lists, so it holds whichever entry was found last.
    /// </summary>
    private RankData selfData;
    /// <summary>
    /// Each flag is cleared as soon as its request is sent. Each list is requested at most once per
    /// board, with the levelId current at that moment, and later tab switches only re-show what was
    /// loaded.
    /// </summary>
    private bool isFriendFirst = true;
    private bool isCountryFirst = true;
    private int levelId = 1;

    /// <summary>
    /// Row limit used by SetRankItem's loop.
    /// </summary>
    private int showCount = 10;

    /// <summary>
    /// -1 means the player was not found in the list, and SetRank then hides the rank texts.
    /// </summary>
    private int friendRank = -1;
    private int countryRank = -1;

    private List<RankData> friendDataList = new List<RankData>();
    private List<RankData> countryDataList = new List<RankData>();

    private void Awake()
    {
        Instance = this;
        // The rank texts and the tip panel start hidden; SetRank shows the rank once the player
        // appears in the friend list.
        rankInfo.gameObject.SetActive(false);
        rank.gameObject.SetActive(false);
        tip.transform.parent.gameObject.SetActive(false);

        // The channel-build check wins over the sharing check; when neither applies, the tip keeps
        // its prefab text.
        if (LinesDefine.isChannelVersion)
        {
            tip.text = "请前往设置内绑定微博";
        }
        else if (!NativeManager.Instance.canShareMessage)
        {
            tip.text = "使用微博账号登录，可以查看排行榜哦";
        }
    }

    private void Start()
    {
        // InitStateByType and SelectTopButton both loop over this array, so InitData must not run
        // before Start.
        TopBtns = GetComponentsInChildren<RankBtnType>();
        
        Button bt = null;

        // Each handler passes its own button's Type, so which tab opens depends on that field, not
        // on the button's place in the hierarchy.
        bt = TopBtns[0].GetComponent<Button>();
        bt.onClick.AddListener(() =>
        {
            InitStateByType(TopBtns[0].Type);
        });

        bt = TopBtns[1].GetComponent<Button>();
        bt.onClick.AddListener(() =>
        {
            InitStateByType(TopBtns[1].Type);
        });

        // Highlights the friend tab before any data arrives.
        SelectTopButton(RankType.Type_Friend);

        // With no matching parent component, no request is sent here, and the board waits for an
        // outside InitData call.
        if (rankBoardType == RankBoardType.Type_BattleWin)
        {
            MapLevelWin mlw = transform.parent.GetComponent<MapLevelWin>();

            if (mlw != null)
            {
                InitData(mlw.currentLevelData.levelManager.levelID);
            }
        }
        else if (rankBoardType == RankBoardType.Type_BattleLose)
        {
            BattleFail b = transform.parent.GetComponent<BattleFail>();

            if (b != null)
            {
                InitData(b.battleLogic.currentLevelData.levelManager.levelID);
            }
        }
    }

    /// <summary>
    /// Stores the level and opens the friend tab without the click sound. A new levelId only
    /// affects requests that have not been sent yet.
    /// </summary>
    public void InitData(int levelID)
    {
        Debuger.Log("========================levelID=" + levelID);
        levelId = levelID;
        InitStateByType(RankType.Type_Friend, false);
        // Placeholder text. SetRank above usually hides the label while the friend list is still
        // empty, and SetFriendRank overwrites the text once the player is found.
        rank.text = "20";
    }

    /// <summary>
    /// Called from the tab buttons with sound, and from InitData without it. It switches the
    /// panels, fetches on first visit, then refreshes the rank label and the tab highlight.
    /// </summary>
    public void InitStateByType(RankType type, bool isNeedSound = true)
    {
        if (isNeedSound)
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
        }

        switch (type)
        {
            case RankType.Type_Friend:

                ObjFriend.SetActive(true);
                ObjCountry.SetActive(false);
                InitFriendData();
                break;

            case RankType.Type_Country:

                ObjCountry.SetActive(true);
                ObjFriend.SetActive(false);
                InitCountryData();
                break;
        }

        // Runs at once with whatever list is loaded. On a first visit the list is still empty, so
        // the rank stays hidden until the server callback calls SetRank again.
        SetRank(type);
        SelectTopButton(type);
    }

    /// <summary>
    /// 初始化好友排行
    /// </summary>
    private void InitFriendData()
    {
        // The event is logged on every tab visit, even when the data is already loaded.
        TalkDataManager.getInstance().EventWithLevelAndRole("ClickRank_Friend", 0);

        if (!isFriendFirst)
        {
            return; 
        }

        // The spinner is attached to the PlayerInfoUICanvas object and is removed by EndLoading in
        // the callback or in OnDestroy.
        Transform loading = GameObject.Find("PlayerInfoUICanvas").transform;

        if (loading != null)
        {
            SmallLoading.GetInstance().ShowLoading(loading);
        }

        RQOrderGetFriendRankList rq = new RQOrderGetFriendRankList(levelId);
        // The reply goes to SetFriendRank. Clearing the flag right after sending means a second
        // click while waiting sends nothing.
        HttpManager.GetInstance().SendPost(rq, new RPOrderGetFriendRankList(SetFriendRank), false, null);
        isFriendFirst = false;
    }

    /// <summary>
    /// 初始化国服排行
    /// </summary>
    private void InitCountryData()
    {
        TalkDataManager.getInstance().EventWithLevelAndRole("ClickRank_Country", 0);
        
        if (!isCountryFirst)
        {
            return;
        }

        Transform loading = GameObject.Find("PlayerInfoUICanvas").transform;

        if (loading != null)
        {
            SmallLoading.GetInstance().ShowLoading(loading);
        }

        RQOrderGetRankList rq = new RQOrderGetRankList(levelId);
        // The reply goes to SetCountryRank; otherwise this works the same as the friend request.
        HttpManager.GetInstance().SendPost(rq, new RPOrderGetRankList(SetCountryRank), false, null);
        isCountryFirst = false;
    }

    /// <summary>
    /// Server callback; objs[0] is expected to hold the List&lt;RankData&gt;. On failure the old
    /// list stays and no retry follows, because the flag remains false. The spinner is ended in
    /// both cases.
    /// </summary>
    public void SetFriendRank(bool isSuc, object[] objs)
    {
        if (isSuc)
        {
            friendDataList = objs[0] as List<RankData>;

            // In battle modes the player's score from this run is merged in before the rows are
            // built, so the displayed ranks include it.
            if (rankBoardType == RankBoardType.Type_BattleWin || rankBoardType == RankBoardType.Type_BattleLose)
            {
                FriendSort();
            }

            SetRankItem(friendDataList, FriendItemParent);
        }

        isFriendFirst = false;
        SmallLoading.GetInstance().EndLoading();
        // Refreshes the label as for the friend tab, whichever tab is showing at that moment.
        SetRank(RankType.Type_Friend);
    }

    public void SetCountryRank(bool isSuc, object[] objs)
    {
        if (isSuc)
        {
            countryDataList = objs[0] as List<RankData>;

            if (rankBoardType == RankBoardType.Type_BattleWin || rankBoardType == RankBoardType.Type_BattleLose)
            {
                CountrySort();
            }

            SetRankItem(countryDataList, CountryItemParent);
        }

        isCountryFirst = false;
        SmallLoading.GetInstance().EndLoading();
        // For the country tab, SetRank only hides the rank texts.
        SetRank(RankType.Type_Country);
    }

    /// <summary>
    /// 设置排行榜的样式
    /// </summary>
    /// <param name="type"></param>
    public void SelectTopButton(RankType type)
    {
        // Logs an event for the chosen tab, then restyles the buttons.
        if (type == RankType.Type_Country)
        {
            TalkingDataGA.OnEvent("点击排行榜全国标签", null);
        }
        else if (type == RankType.Type_Friend)
        {
            TalkingDataGA.OnEvent("点击排行榜好友标签", null);
        }

        for (int i = 0; i < TopBtns.Length; i++)
        {
            // Only buttons whose Type matches enter the Select state; all the others go back to
            // normal.
            if (TopBtns[i].Type == type)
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
    /// 获取排行名次
    /// </summary>
    /// <param name="type"></param>
    private void SetRank(RankType type)
    {
        // Only the friend tab shows the player's own rank; the country branch always hides it.
        if (type == RankType.Type_Friend)
        {
            friendRank = GetFriendRank();
            Debuger.Log("========================================="+friendRank);
            if (friendRank != -1)
            {
                rankInfo.gameObject.SetActive(true);
                rank.gameObject.SetActive(true);
                rank.text = friendRank.ToString();
            }
            else
            {
                rankInfo.gameObject.SetActive(false);
                rank.gameObject.SetActive(false);
            }
        }
        else if (type == RankType.Type_Country)
        {
            rankInfo.gameObject.SetActive(false);
            rank.gameObject.SetActive(false);
        }
    }

    public void CheckToken(string str)
    {
    }

    /// <summary>
    /// 设置排行榜排行（服务器数据）
    /// </summary>
    /// <param name="rankList"></param>
    /// <param name="parent"></param>
    private void SetRankItem(List<RankData> rankList, Transform parent)
    {
        // Number of rows drawn, capped at the literal 10. This cap is separate from showCount,
        // which limits the loop below.
        int itemNum = rankList.Count > 10 ? 10 : rankList.Count;

        for (int i = 0; i < rankList.Count; i++)
        {
          
            // Entries past showCount are skipped, so the list order decides which rows appear.
            if(i >=showCount)
                continue;

            GameObject prefab = Resources.Load("GameDialog/RankItem") as GameObject;
            GameObject go = GameObject.Instantiate(prefab) as GameObject;

            // The local transform is reset after parenting, so the prefab's own values don't scale
            // or offset the row inside the grid.
            go.transform.SetParent(parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;

            RankItem rankItem = go.GetComponent<RankItem>();
            // The last drawn row gets no divider: with 4 entries itemNum is 4, so row i=3 passes
            // false. The number shown is the entry's Item_Rank, not i+1.
            rankItem.Init(i == itemNum - 1 ? false : true, rankList[i].Item_Rank, rankList[i].Score, rankList[i].Item_Name, rankList[i].Item_IconFileName);
        }

        GridLayoutGroup grid = parent.GetComponent<GridLayoutGroup>();

        float width = grid.cellSize.x;
        // The content height fits itemNum cells and the gaps between them: cell 100 and spacing 10
        // with 3 rows give 110*3-10 = 320.
        float height = (grid.cellSize.y + grid.spacing.y) * itemNum - grid.spacing.y;
        parent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }

    /// <summary>
    /// 获取好友排名（服务器数据)
    /// </summary>
    /// <returns></returns>
    private int GetFriendRank()
    {
        // Linear search by player id. The first match also sets selfData and returns its
        // Item_Rank; -1 means not found.
        for (int i = 0; i < friendDataList.Count; i++)
        {
            if (PlayerInfo.instance.playerData.playerID == friendDataList[i].Item_Id)
            {
                selfData = friendDataList[i];
                return friendDataList[i].Item_Rank;
            }
        }

        return -1;
    }

    /// <summary>
    /// 排序（战斗胜利和战斗失败）
    /// </summary>
    private void FriendSort()
    {
        bool isFindSelf = false;

        for (int i = 0; i < friendDataList.Count; i++)
        {
            if (PlayerInfo.instance.playerData.playerID == friendDataList[i].Item_Id)
            {
                isFindSelf = true;
                selfData = friendDataList[i];
            }
        }

        int score = 0;

        if (rankBoardType == RankBoardType.Type_BattleWin)
        {
            MapLevelWin mapWin = transform.parent.GetComponent<MapLevelWin>();

            if (mapWin != null)
            {
                // Keeps the best score: stored 800 with a run of 600 stays at 800, while a run of
                // 900 raises it to 900. The local score is used only for a newly appended entry.
                if (selfData != null && mapWin.totalScore > selfData.Score)
                {
                    selfData.Score = mapWin.totalScore;
                }

                score = mapWin.totalScore;
            }
        }
        else if (rankBoardType == RankBoardType.Type_BattleLose)
        {
            BattleFail battleFail = transform.parent.GetComponent<BattleFail>();

            if (battleFail != null)
            {
                if (selfData != null && battleFail.battleLogic.totalScore > selfData.Score)
                {
                    selfData.Score = battleFail.battleLogic.totalScore;
                }

                score = battleFail.battleLogic.totalScore;
            }
        }

        // A missing player is appended only when the player id is not -1, using this run's score.
        if (!isFindSelf)
        {
            if (PlayerInfo.instance.playerData.playerID != -1)
            {
                RankData self = new RankData();
                self.Item_Id = PlayerInfo.instance.playerData.playerID;
                self.Item_Name = PlayerInfo.instance.playerData.channeName;
                self.Item_IconFileName = PlayerInfo.instance.playerData.channelHead;
                self.Score = score;
                friendDataList.Add(self);
            }
        }

        // Sorts by score, highest first (RankCompare). List.Sort is unstable, so entries with
        // equal scores may swap places.
        friendDataList.Sort(new RankCompare());

        // Ranks are rewritten from the new order: scores 500, 400 and 300 get ranks 1, 2 and 3.
        for (int i = 0; i < friendDataList.Count; i++)
        {
            friendDataList[i].Item_Rank = i + 1;
        }
    }

    /// <summary>
    /// Same merge, sort and renumbering as FriendSort, applied to the country list. It writes the
    /// same shared selfData field.
    /// </summary>
    private void CountrySort()
    {
        bool isFindSelf = false;

        for (int i = 0; i < countryDataList.Count; i++)
        {
            if (PlayerInfo.instance.playerData.playerID == countryDataList[i].Item_Id)
            {
                isFindSelf = true;
                selfData = countryDataList[i];
            }
        }

        int score = 0;

        if (rankBoardType == RankBoardType.Type_BattleWin)
        {
            MapLevelWin mapWin = transform.parent.GetComponent<MapLevelWin>();

            if (mapWin != null)
            {
                if (selfData != null && mapWin.totalScore > selfData.Score)
                {
                    selfData.Score = mapWin.totalScore;
                }

                score = mapWin.totalScore;
            }
        }
        else if (rankBoardType == RankBoardType.Type_BattleLose)
        {
            BattleFail battleFail = transform.parent.GetComponent<BattleFail>();

            if (battleFail != null)
            {
                if (selfData != null && battleFail.battleLogic.totalScore > selfData.Score)
                {
                    selfData.Score = battleFail.battleLogic.totalScore;
                }

                score = battleFail.battleLogic.totalScore;
            }
        }

        if (!isFindSelf)
        {
            if (PlayerInfo.instance.playerData.playerID != -1)
            {
                RankData self = new RankData();
                self.Item_Id = PlayerInfo.instance.playerData.playerID;
                self.Item_Name = PlayerInfo.instance.playerData.channeName;
                self.Item_IconFileName = PlayerInfo.instance.playerData.channelHead;
                self.Score = score;
                countryDataList.Add(self);
            }
        }

        countryDataList.Sort(new RankCompare());

        for (int i = 0; i < countryDataList.Count; i++)
        {
            countryDataList[i].Item_Rank = i + 1;
        }
    }

    /// <summary>
    /// Same lookup as GetFriendRank on the country list, but it does not set selfData.
    /// </summary>
    private int GetCountryRank()
    {
        for (int i = 0; i < countryDataList.Count; i++)
        {
            if (PlayerInfo.instance.playerData.playerID == countryDataList[i].Item_Id)
            {
                return countryDataList[i].Item_Rank;
            }
        }

        return -1;
    }

    private void OnDestroy()
    {
        // Ends the spinner in case the board is destroyed while a request is still pending, and
        // clears the static reference.
        SmallLoading.GetInstance().EndLoading();
        Instance = null;
    }
}
