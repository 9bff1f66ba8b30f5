// The screens the player opens on the map with the player's `open`: each opens on the example data without an
// exception. (Parts of a screen open with it: the activity group in ActivityCenter, the backpack pages in
// BackPackweizhi; the battle's dialogs are the battle tests'.)
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public ScreenTests(GameFixture game)
    {
        this.game = game;
    }

    [Fact]
    public void EveryScreenOpensWithoutAnException()
    {
        string[] screens =
        {
            "Achievement", "ActiveUI", "ActivityCenter", "ActivityCatSmallPanel", "ActivityChengqiSmallPanel",
            "ActivityCumulativeConsumerSmallPanel", "ActivityCumulativeRechargeSmallPanel", "ActivityFirstChargeSmallPanel",
            "ActivityFortuneCatSmallPanel", "ActivityHualunSmallPanel", "ActivityLoginRewardSmallPanel",
            "ActivityMonthlySmallPanel", "ActivityNoticeSmallPanel", "ActivityRechargeSmallPanel", "ActivityShakeTreeSmallPanel",
            "ActivityShopSmallPanel", "ActivityTaskSmallPanel", "ActivitycaiquangameSmallPanel", "AddFriendMain", "AskEnergyBoard",
            "BackPackweizhi", "BattlePetDialog", "BindDialog", "BuyBattleItem", "BuyEnergyBoard", "BuyPanel", "CharacterDetailInfo",
            "CharacterDetailStarUp", "CharacterGrowUpBoard", "CharacterLevelUpBoard", "CharacterListPanel", "CharacterShop",
            "CopyBattleMain", "EnergyPage", "FiveStarEvaluationDialog", "FriendAddDialog", "FriendListMain", "InviteEnergyBoard",
            "InviteFriendList", "LocationFriend", "MailAttachmentsOpenPanel", "MailPanel", "MapBoxReward", "MonthlyDetailPanel",
            "NewFunctionPanel", "NewMonthCardBoard", "OnlinePanel", "PayChoose", "PlayerInfoUITopEnergyShow",
            "PlayerInfoUITopEnergyTimeShow", "PropsBrowse", "SearchFriend", "SetLanguagesDialog", "Setting", "ShareDialog", "Sign",
            "SignInBoard", "sweepstake", "sweepstake1", "Sweepstakeup", "VipShopMain",
        };
        var failed = screens.Select(screen =>
        {
            Frames.Errors.Clear();
            game.Player.Do("open " + screen);
            // its server answers land while it is open
            Assert.True(game.Answered());
            string error = Frames.Errors.Count == 0 ? null : screen + ": " + Frames.Errors[0];
            // closed as the test's own step (a panel opened without its activity has no pack to let go of)
            Object.Destroy(GameObject.Find("Canvas").transform.Find(screen).gameObject);
            game.Player.Do("frames 2");
            return error;
        }).Where(error => error != null).ToList();
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
