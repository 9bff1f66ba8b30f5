// Jobs 15-17: friends (list, search, apply, agree/ignore, delete, nearby players), inviting friends, the rank boards.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using Xunit;

public class FriendTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public FriendTests(GameFixture game)
    {
        this.game = game;
    }

    T Open<T>() where T : Component
    {
        game.Player.Do("open " + typeof(T).Name);
        return Object.FindObjectsOfType<T>().Last();
    }

    void Close(Component panel)
    {
        Object.Destroy(panel.gameObject);
        game.Player.Do("frames 1");
    }

    FriendListMain OpenFriendList()
    {
        FriendListMain list = Open<FriendListMain>();
        game.RunUntil(() => list.FriendGrid.GetComponentsInChildren<FriendItem>().Length > 0);
        return list;
    }

    [Fact]
    public void TheFriendListShowsTheFriends()
    {
        FriendListMain list = OpenFriendList();
        string[] names = list.FriendGrid.GetComponentsInChildren<FriendItem>().Select(i => i.friendName.text).ToArray();
        string mine = list.MyItem.friendName.text;
        Close(list);
        Assert.Equal("小丸子", mine);
        Assert.Equal(new[] { "花轮", "小玉", "丸尾" }, names);
    }

    [Fact]
    public void DeletingAChosenFriendSendsItAndTakesItOffTheList()
    {
        FriendListMain list = OpenFriendList();
        list.OnClickDeleteFriend();
        list.OnDeleteCofirm();
        Assert.Contains("请选择需要删除的好友", game.Screen());
        FriendItem maruo = list.FriendGrid.GetComponentsInChildren<FriendItem>().First(i => i.data.Item_Id == 100004);
        Assert.True(maruo.btnChoose.activeSelf);
        maruo.OnClickChoose();
        int before = game.Sent("PlayerFriendInfoAction/deleteFriend").Count;
        list.OnDeleteCofirm();
        game.RunUntil(() => FriendDataList.GetInstance().GetFriendDataByID(100004) == null);
        game.Player.Do("frames 2");
        string[] names = list.FriendGrid.GetComponentsInChildren<FriendItem>().Select(i => i.friendName.text).ToArray();
        Close(list);
        Assert.Equal("[100004]", game.Sent("PlayerFriendInfoAction/deleteFriend").Skip(before).Single()["friendID"]);
        Assert.Equal(new[] { "花轮", "小玉" }, names);
    }

    [Fact]
    public void SearchingAnIdFindsThePlayerAndApplies()
    {
        AddFriendMain add = Open<AddFriendMain>();
        SearchFriend search = Open<SearchFriend>();
        search.input.text = "";
        search.OnClickSearch();
        Assert.Contains("请输入正确玩家ID", game.Screen());
        search.input.text = "100005";
        search.OnClickSearch();
        game.RunUntil(() => Object.FindObjectOfType<FriendAddDialog>() != null);
        FriendAddDialog dialog = Object.FindObjectOfType<FriendAddDialog>();
        Assert.Equal("野口", dialog.Name.text);
        Assert.Equal("玩家ID: 100005", dialog.userID.text);
        Assert.Equal("100005", game.Sent("PlayerFriendInfoAction/findPlayer").Last()["friendID"]);
        int before = game.Sent("PlayerFriendInfoAction/applyForFriend").Count;
        dialog.OnClickAdd();
        game.RunUntil(() => dialog == null);
        Assert.Equal("100005", game.Sent("PlayerFriendInfoAction/applyForFriend").Skip(before).Single()["friendID"]);
        Close(search);
        Close(add);
    }

    [Fact]
    public void NearbyPlayersShowAndCanBeAsked()
    {
        LocationFriend nearby = Open<LocationFriend>();
        game.RunUntil(() => nearby.FriendGrid.GetComponentsInChildren<LocationFriendItem>().Length > 0);
        LocationFriendItem[] items = nearby.FriendGrid.GetComponentsInChildren<LocationFriendItem>();
        Assert.Equal(new[] { "永泽", "藤木" }, items.Select(i => i.friendName.text));
        int before = game.Sent("PlayerFriendInfoAction/applyForFriend").Count;
        items[1].OnClickAdd();
        game.RunUntil(() => items[1].btnSend.activeSelf);
        Close(nearby);
        Assert.Equal("100007", game.Sent("PlayerFriendInfoAction/applyForFriend").Skip(before).Single()["friendID"]);
        Assert.False(items[1].btnAdd.activeSelf);
    }

    [Fact]
    public void AgreeingAndIgnoringFriendRequestsSendTheirAnswers()
    {
        bool? listed = null, agreed = null, ignored = null;
        LinesGameHttpByPhp.GetInstance().GetAddFriendMailListByPHP(ok => listed = ok);
        game.RunUntil(() => listed.HasValue);
        Assert.Equal(2, MailDataList.GetInstance().AddFriendMaillist.Count);
        LinesGameHttpByPhp.GetInstance().AgreeAddFriendByPHP(ok => agreed = ok, 100008);
        LinesGameHttpByPhp.GetInstance().IgnoreAddFriendByPHP(ok => ignored = ok, 100009);
        game.RunUntil(() => agreed.HasValue && ignored.HasValue);
        var sent = game.Sent("PlayerFriendInfoAction/operationApplyMail");
        Assert.True(agreed);
        Assert.True(ignored);
        Assert.Contains(sent, f => f["friendID"] == "100008" && f["type"] == "1");
        Assert.Contains(sent, f => f["friendID"] == "100009" && f["type"] == "2");
    }

    [Fact]
    public void InviteInfoShowsAndBindingAnInviterGivesItsReward()
    {
        var canvasChoose = new GameObject("CanvasChoose");
        ShareAward share = Open<ShareAward>();
        game.RunUntil(() => share.passFriend.text.Length > 0);
        Assert.Equal("已通过30关的好友：2/5", share.passFriend.text);
        Assert.Equal("100001", share.askText.text);
        Assert.True(share.askBtn.gameObject.activeSelf);
        share.input.text = "";
        share.OnClickAskAward();
        Assert.Contains("请输入邀请码", game.Screen());
        float diamonds = PlayerInfo.instance.playerData.playerDiamonds;
        share.input.text = "100002";
        share.OnClickAskAward();
        game.RunUntil(() => ShareAwardManager.Instance.beInviteNum == 1);
        game.Player.Do("frames 2");
        float now = PlayerInfo.instance.playerData.playerDiamonds;
        bool darkAsk = share.darkAskBtn.gameObject.activeSelf;
        // the reward for invited friends who passed level 30
        var golds = PlayerInfo.instance.playerData.playerGolds;
        int before = game.Sent("PlayerInviteAction/receiveInviteFriendReward").Count;
        share.OnClickPassAward();
        game.RunUntil(() => ShareAwardManager.Instance.receiveNum == 1);
        game.Player.Do("frames 2");
        var goldsNow = PlayerInfo.instance.playerData.playerGolds;
        int sent = game.Sent("PlayerInviteAction/receiveInviteFriendReward").Count - before;
        Close(share);
        Object.Destroy(canvasChoose);
        Assert.Equal("100002", game.Sent("PlayerInviteAction/bulidInviteRelation").Last()["inviteID"]);
        Assert.Equal(diamonds + 5, now);
        Assert.True(darkAsk);
        Assert.Equal(1, sent);
        Assert.Equal(golds + 100, goldsNow);
    }

    [Fact]
    public void WithoutInvitedFriendsThereIsNoRewardToTake()
    {
        game.Answer("PlayerInviteAction/getInviteInfo", "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":{\"beInviteNum\":\"1\",\"receiveSum\":\"0\",\"receiveNum\":\"0\",\"receiveLimit\":\"5\"}}");
        ShareAward share = Open<ShareAward>();
        game.RunUntil(() => share.passFriend.text.Length > 0);
        game.Restore("PlayerInviteAction/getInviteInfo");
        int before = game.Sent("PlayerInviteAction/receiveInviteFriendReward").Count;
        share.OnClickPassAward();
        string screen = game.Screen();
        share.input.text = "100002";
        share.OnClickAskAward();
        string screen2 = game.Screen();
        bool darkAsk = share.darkAskBtn.gameObject.activeSelf;
        Close(share);
        Assert.Contains("暂时无奖励可领取，快去邀请好友吧", screen);
        Assert.Contains("您已领取过奖励", screen2);
        Assert.True(darkAsk);
        Assert.Equal(before, game.Sent("PlayerInviteAction/receiveInviteFriendReward").Count);
    }

    [Fact]
    public void TheInviteEnergyBoardTellsWhyNoEnergyCanBeAsked()
    {
        // AskEnergyManager opens it with 1 when the player has no friends, with 2 when every friend was asked already.
        InviteEnergyBoard board = Open<InviteEnergyBoard>();
        board.Init(1);
        string noFriends = board.tip.text;
        bool invite = board.invite.gameObject.activeSelf;
        board.Init(2);
        string allAsked = board.tip.text;
        bool send = board.send.gameObject.activeSelf;
        board.ClickSend();
        string screen = game.Screen();
        board.Cancle();
        game.Player.Do("frames 1");
        Assert.Equal("连一个朋友都没有。。。", noFriends);
        Assert.True(invite);
        Assert.Equal("已无可索要体力的好友", allAsked);
        Assert.True(send);
        Assert.True(screen.Split("已无可索要体力的好友").Length > 2);
        Assert.Null(Object.FindObjectOfType<InviteEnergyBoard>());
    }

    RankBoard OpenRankBoard()
    {
        // The board sits inside the level entry and result dialogs, which start it with the level.
        var dialog = new GameObject("Dialog");
        dialog.transform.SetParent(GameObject.Find("Canvas").transform, false);
        GameObject go = Frames.Placeholder("RankBoard");
        go.transform.SetParent(dialog.transform, false);
        RankBoard board = go.AddComponent<RankBoard>();
        game.Player.Do("frames 1");
        return board;
    }

    [Fact]
    public void TheRankBoardsShowThePlayersInOrder()
    {
        RankBoard board = OpenRankBoard();
        board.InitData(5);
        game.RunUntil(() => board.FriendItemParent.GetComponentsInChildren<RankItem>().Length > 0);
        string[] friends = board.FriendItemParent.GetComponentsInChildren<RankItem>().Select(i => i.Num.text + i.Name.text + i.Score.text).ToArray();
        string myRank = board.rank.text;
        board.GetComponentsInChildren<RankBtnType>()[1].GetComponent<Button>().onClick.Invoke();
        game.RunUntil(() => board.CountryItemParent.GetComponentsInChildren<RankItem>().Length > 0);
        string[] country = board.CountryItemParent.GetComponentsInChildren<RankItem>().Select(i => i.Num.text + i.Name.text).ToArray();
        Close(board.transform.parent);
        Assert.Equal("5", game.Sent("PlayerFriendInfoAction/getFriendRank").Last()["level"]);
        Assert.Equal(new[] { "1花轮5,200", "2小丸子3,100", "3小玉900" }, friends);
        Assert.Equal("2", myRank);
        // the board places the player among the nationwide players too (the player has no score yet)
        Assert.Equal(new[] { "1大野", "2杉山", "3花轮", "4游客~" }, country);
    }

    [Fact]
    public void ARefusedRankAnswerShowsTheServersMessage()
    {
        game.Answer("PlayerFriendInfoAction/getNationwideRank", "{\"status\":0,\"info\":{\"message\":\"排行榜维护中\"},\"data\":[]}");
        RankBoard board = OpenRankBoard();
        board.InitStateByType(RankType.Type_Country);
        game.RunUntil(() => game.Screen().Contains("排行榜维护中"));
        string screen = game.Screen();
        int rows = board.CountryItemParent.GetComponentsInChildren<RankItem>().Length;
        game.Restore("PlayerFriendInfoAction/getNationwideRank");
        Close(board.transform.parent);
        Assert.Contains("排行榜维护中", screen);
        Assert.Equal(0, rows);
    }
}
