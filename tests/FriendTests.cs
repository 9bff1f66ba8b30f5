// Friends (list, search, apply, delete, nearby players) and inviting friends, by the player's commands.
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

    // The screens' openings by the map's buttons: each gives the screen's path.
    string OpenFriendList()
    {
        game.Player.Do("click Canvas/MainMap/Activity/FriendPanelPrefabButtonOnClickCoroutine");
        Assert.True(game.RunUntil(() => game.Screen().Contains("丸尾")));
        return "Canvas/MainMap/Activity/Parent/FriendPanelPrefab(Clone)";
    }

    string OpenShareAward()
    {
        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnChilkShareAward");
        Assert.True(game.RunUntil(() => game.Screen().Contains("已通过30关的好友")));
        return "PlayerInfoUI/PlayerInfoUICanvas/ShareAward(Clone)";
    }

    // the social panel: no code of the game opens it
    string OpenSocial()
    {
        game.Player.Do("open MapSocial");
        return "Canvas/MapSocial";
    }

    void Click(string path, int frames = 1)
    {
        game.Player.Do("click " + path);
        game.Player.Do("frames " + frames);
    }

    [Fact]
    public void AFriendsRowSendsEnergyAChosenFriendIsDeletedAndTheListLeadsToTheMail()
    {
        string list = OpenFriendList();
        int sent = game.Sent("PlayerFriendAction/sendFriendMail").Count;
        Click(list + "/FriendGrid/FriendRow(Clone)#2/btn");
        Assert.True(game.RunUntil(() => game.Screen().Contains("体力发送成功")));
        Assert.Equal("100003", game.Sent("PlayerFriendAction/sendFriendMail").Skip(sent).Single()["accepterID"]);
        Click(list + "/BtnMain/OnClickMainAdd");
        Click(list + "/BtnAdd/OnClickDeleteFriend");
        // a friend chosen and the delete cancelled: back in delete mode the rows show unchosen, and a confirm deletes nobody
        Click(list + "/FriendGrid/FriendRow(Clone)#3/btnChoose");
        Click(list + "/BtnDelete/OnClickCancle");
        Click(list + "/BtnAdd/OnClickDeleteFriend");
        int asked = game.Sent("PlayerFriendInfoAction/deleteFriend").Count;
        Click(list + "/BtnDelete/OnDeleteCofirm");
        Assert.True(game.RunUntil(() => game.Screen().Contains("请选择需要删除的好友")));
        Assert.Equal(asked, game.Sent("PlayerFriendInfoAction/deleteFriend").Count);
        Click(list + "/FriendGrid/FriendRow(Clone)#3/btnChoose");
        int deleted = game.Sent("PlayerFriendInfoAction/deleteFriend").Count;
        Click(list + "/BtnDelete/OnDeleteCofirm");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("丸尾")));
        Assert.Equal("[100004]", game.Sent("PlayerFriendInfoAction/deleteFriend").Skip(deleted).Single()["friendID"]);
        // the player's own row stops accepting energy, once its ask is confirmed
        int switched = game.Sent("PlayerFriendAction/updateFriendStatus").Count;
        Click(list + "/MyItem/btn");
        Click("SureOrCencal(Clone)/Sure");
        Assert.True(game.RunUntil(() => game.Sent("PlayerFriendAction/updateFriendStatus").Count == switched + 1));
        Assert.Equal("2", game.Sent("PlayerFriendAction/updateFriendStatus").Last()["type"]);
        Assert.DoesNotContain("SureOrCencal(Clone)", game.Screen());
        Click(list + "/Close");
        Assert.DoesNotContain("FriendPanelPrefab(Clone)", game.Screen());
        // the list's mail button leaves it for the mail panel
        list = OpenFriendList();
        Click(list + "/GoToMailPanelBtn");
        Assert.True(game.RunUntil(() => game.Screen().Contains("MailPanel(Clone)")));
        Assert.DoesNotContain("FriendPanelPrefab(Clone)", game.Screen());
        Click("PlayerInfoUI/PlayerInfoUICanvas/MailPanel(Clone)/BackMapsences");

        // a list answered with the Weibo token's expiry (error_code 21315) asks to bind again: its bind sends nothing without
        // a Weibo sign-in, its close closes it
        string answer = System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataDir, "server", "PlayerFriendInfoAction", "getFriendList.json"));
        game.Answer("PlayerFriendInfoAction/getFriendList", answer.Replace("\"data\":{", "\"data\":{\"error_code\":21315,"));
        list = OpenFriendList();
        game.Restore("PlayerFriendInfoAction/getFriendList");
        const string bind = "PlayerInfoUI/PlayerInfoUICanvas/BindDialog(Clone)";
        Click(bind + "/OnClickBind", 5);
        Assert.Empty(game.Sent("LoginGame/updatebingWeiboToken"));
        Assert.Contains("BindDialog(Clone)", game.Screen());
        Click(bind + "/Close");
        Assert.DoesNotContain("BindDialog(Clone)", game.Screen());
        Click(list + "/Close");
    }

    [Fact]
    public void AFriendIsAskedBySearchAndFromTheNearbyPlayers()
    {
        string list = OpenFriendList();
        string add = list + "/AddFriendMain(Clone)";
        Click(list + "/BtnMain/OnClickMainAdd");
        Click(list + "/BtnAdd/OnClickAddFriend");
        Click(add + "/OnClickSearchID");
        game.Player.Do("type " + add + "/SearchFriend(Clone)/input 100005");
        Click(add + "/SearchFriend(Clone)/OnClickSearch");
        Assert.True(game.RunUntil(() => game.Screen().Contains("玩家ID: 100005")));
        Assert.Contains("野口", game.Screen());
        Assert.Equal("100005", game.Sent("PlayerFriendInfoAction/findPlayer").Last()["friendID"]);
        int applied = game.Sent("PlayerFriendInfoAction/applyForFriend").Count;
        Click(add + "/AddFriendDialog(Clone)/OnClickAdd");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("玩家ID: 100005")));
        Click(add + "/OnClickSearch");
        Assert.True(game.RunUntil(() => game.Screen().Contains("藤木")));
        // the nearby players' search asks for them again
        int asked = game.Sent("PlayerFriendInfoAction/getLoactionPlayer").Count;
        Click(add + "/LocationFriend(Clone)/OnClickSearch");
        Assert.True(game.Answered("PlayerFriendInfoAction/getLoactionPlayer", asked + 1) && game.Screen().Contains("藤木"));
        Click(add + "/LocationFriend(Clone)/FriendGrid/LocationRow(Clone)#2/btnAdd");
        Assert.True(game.RunUntil(() => game.Sent("PlayerFriendInfoAction/applyForFriend").Count == applied + 2));
        Assert.Equal(new[] { "100005", "100007" }, game.Sent("PlayerFriendInfoAction/applyForFriend").Skip(applied).Select(f => f["friendID"]));
        Assert.True(game.RunUntil(() => game.Screen().Contains("btnAdd (inactive)")));
        Click(list + "/Close");
    }

    [Fact]
    public void ARefusedApplyKeepsItsButton()
    {
        game.Answer("PlayerFriendInfoAction/applyForFriend", "{\"status\":0,\"info\":{\"message\":\"对方好友已满\"}}");
        try
        {
            string list = OpenFriendList();
            string add = list + "/AddFriendMain(Clone)";
            Click(list + "/BtnMain/OnClickMainAdd");
            Click(list + "/BtnAdd/OnClickAddFriend");
            Click(add + "/OnClickSearch");
            Assert.True(game.RunUntil(() => game.Screen().Contains("藤木")));
            Click(add + "/LocationFriend(Clone)/FriendGrid/LocationRow(Clone)#2/btnAdd");
            Assert.True(game.RunUntil(() => game.Screen().Contains("对方好友已满")));
            Assert.DoesNotContain("btnAdd (inactive)", game.Screen());
            Click(list + "/Close");
        }
        finally
        {
            game.Restore("PlayerFriendInfoAction/applyForFriend");
        }
    }

    [Fact]
    public void AnEmptySearchFieldAsksForAPlayersId()
    {
        string list = OpenFriendList();
        Click(list + "/BtnMain/OnClickMainAdd");
        Click(list + "/BtnAdd/OnClickAddFriend");
        Click(list + "/AddFriendMain(Clone)/OnClickSearchID");
        int found = game.Sent("PlayerFriendInfoAction/findPlayer").Count;
        Click(list + "/AddFriendMain(Clone)/SearchFriend(Clone)/OnClickSearch", 10);
        Assert.Contains("请输入正确玩家ID", game.Screen());
        Assert.Equal(found, game.Sent("PlayerFriendInfoAction/findPlayer").Count);
        Click(list + "/Close");
    }

    [Fact]
    public void AnInvitersCodeIsBoundAndTheInviteRewardTaken()
    {
        string share = OpenShareAward();
        Assert.Contains("已通过30关的好友：2/5", game.Screen());
        float diamonds = PlayerInfo.instance.playerData.playerDiamonds;
        float golds = PlayerInfo.instance.playerData.playerGolds;
        game.Player.Do("type " + share + "/input 100002");
        Click(share + "/askBtn");
        Assert.True(game.RunUntil(() => PlayerInfo.instance.playerData.playerDiamonds == diamonds + 5));
        Assert.Equal("100002", game.Sent("PlayerInviteAction/bulidInviteRelation").Last()["inviteID"]);
        int taken = game.Sent("PlayerInviteAction/receiveInviteFriendReward").Count;
        Click(share + "/passBtn");
        Assert.True(game.RunUntil(() => PlayerInfo.instance.playerData.playerGolds == golds + 100));
        Assert.Equal(taken + 1, game.Sent("PlayerInviteAction/receiveInviteFriendReward").Count);
        Assert.Contains("askBtn (inactive)", game.Screen());
        Click(share + "/OnClickClose");
    }

    [Fact]
    public void AnEmptyInviteCodeIsAskedFor()
    {
        string share = OpenShareAward();
        int bound = game.Sent("PlayerInviteAction/bulidInviteRelation").Count;
        Click(share + "/askBtn", 10);
        Assert.Contains("请输入邀请码", game.Screen());
        Assert.Equal(bound, game.Sent("PlayerInviteAction/bulidInviteRelation").Count);
        Click(share + "/OnClickClose");
    }

    [Fact]
    public void TheInvitedFriendsListComesInTheOlderBinaryProtocol()
    {
        string social = OpenSocial();
        Click(social + "/ClickInviteFriendList");
        Assert.True(game.RunUntil(() => game.Screen().Contains("playerID:100003")));
        Assert.Contains("playerID:100002", game.Screen());
        Assert.Contains("30关", game.Screen());
        Click(social + "/inviteFriendListTrans/ClickReloadButton");
        Assert.True(game.RunUntil(() => game.Sent("130011").Count == 2));
        Click(social + "/inviteFriendListTrans/ClickExitButton");
        Assert.Contains("inviteFriendListTrans (inactive)", game.Screen());
    }

    [Fact]
    public void WhenEveryFriendWasAskedTheInviteBoardSaysSo()
    {
        // the server marks every friend as asked for energy today
        game.Answer("PlayerFriendAction/GetSendMailMark", "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":{\"MarkList\":[],\"AskFor\":[{\"accepterID\":\"100002\"},{\"accepterID\":\"100003\"},{\"accepterID\":\"100004\"}],\"CloseStatus\":\"1\"}}");
        try
        {
            string list = OpenFriendList();
            Click(list + "/BtnMain/AskFriendPhysical");
            Assert.True(game.RunUntil(() => game.Screen().Contains("InviteEnergy(Clone)")));
            Assert.Contains("已无可索要体力的好友", game.Screen());
            Click("Canvas/MainMap/Activity/Parent/InviteEnergy(Clone)/send", 2);
            Assert.True(game.Screen().Split("已无可索要体力的好友").Length > 2);
            Click("Canvas/MainMap/Activity/Parent/InviteEnergy(Clone)/Cancle");
            Assert.DoesNotContain("InviteEnergy(Clone)", game.Screen());
            // the server refuses the marks: its message shows and the waiting mask goes
            list = OpenFriendList();
            game.Answer("PlayerFriendAction/GetSendMailMark", "{\"status\":0,\"info\":{\"message\":\"\"},\"data\":{}}");
            Click(list + "/BtnMain/AskFriendPhysical");
            Assert.True(game.RunUntil(() => game.Screen().Contains("获取发送邮件列表 失败")));
            Assert.Equal("", game.Screen("NetLoading"));
        }
        finally
        {
            game.Restore("PlayerFriendAction/GetSendMailMark");
        }
    }
}
