// Jobs 23-29: guide and story, settings, sweepstake, share and five-star rewards, game notices, garden, native bridge.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using Xunit;

public class MiscTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public MiscTests(GameFixture game)
    {
        this.game = game;
    }

    // A screen made the way the game makes it from its prefab: a blank prefab under the canvas, the screen's component on it.
    static GameObject Prefab(string name, Transform parent = null)
    {
        GameObject go = Frames.Placeholder(name);
        go.transform.SetParent(parent != null ? parent : GameObject.Find("Canvas").transform, false);
        return go;
    }

    static GameObject Button(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<UnityEngine.UI.Button>();
        go.transform.SetParent(GameObject.Find("Canvas").transform, false);
        return go;
    }

    // ---- 23: guide and story ----

    [Fact]
    public void GuideStepsShowAndAdvanceWhenThePlayerClicks()
    {
        GuideDataManager guide = GuideDataManager.instance;
        int before = guide.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        guide.SetGuideDataWithSynchronous((int)GuideDataManager.MainGuideStep.ClickMapLevel1);
        GameObject level1 = Prefab("GuideLevel1Button");
        GameObject enter = Prefab("GuideEnterButton");
        try
        {
            GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, level1, GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickMapLevel1);
            GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, enter, GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.EnterMapLevel1);
            Assert.Contains("Guide_MainGuide_ClickMapLevel1", game.Screen());
            Assert.Equal(0, enter.transform.childCount);

            game.Player.Do("click Canvas/GuideLevel1Button");

            Assert.Equal((int)GuideDataManager.MainGuideStep.EnterMapLevel1, guide.GetGuideStep(GuideDataManager.GuideType.MainGuide));
            Assert.DoesNotContain("Guide_MainGuide_ClickMapLevel1", game.Screen());
            Assert.Contains("Guide_MainGuide_EnterMapLevel1", game.Screen());
            Assert.True(UserDefaultCS.GetInstance().HasStringKey("GuideData"));
        }
        finally
        {
            GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickMapLevel1);
            GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.EnterMapLevel1);
            UnityEngine.Object.Destroy(level1);
            UnityEngine.Object.Destroy(enter);
            guide.SetGuideDataWithSynchronous(before);
            game.Player.Do("frames 1");
        }
    }

    [Fact]
    public void AStepThatIsNotTheCurrentOneIsNotCompleted()
    {
        GuideDataManager guide = GuideDataManager.instance;
        int before = guide.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        guide.SetGuideDataWithSynchronous((int)GuideDataManager.MainGuideStep.ClickMapLevel1);
        Assert.Equal(-1, guide.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.PlayedGuideLevel1));
        Assert.Equal((int)GuideDataManager.MainGuideStep.ClickMapLevel1, guide.GetGuideStep(GuideDataManager.GuideType.MainGuide));
        guide.SetGuideDataWithSynchronous(before);
    }

    // A guide on the level-entry panel, two steps (pick a pre-battle prop, start), for the player's highest open level.
    static GuideTriggerCheck TriggerPanel(GuideTriggerData.TriggerType type, GameObject first, GameObject second)
    {
        GameObject panel = Prefab("GuideTriggerPanel" + (int)type);
        GuideTriggerCheck check = panel.AddComponent<GuideTriggerCheck>();
        check.type = type;
        check.CheckDatas = new[] { new CheckData { step = 1, SelectedObj = first }, new CheckData { step = 2, SelectedObj = second } };
        return check;
    }

    [Fact]
    public void ATriggerGuideFiresOnItsLevelAndOnlyOnce()
    {
        int level = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        GuideTriggerData row = GuideTriggerManager.instance.TriggerDataList.First(d => d.Type == GuideTriggerData.TriggerType.TriggerType_GoLevelBefore_Prop1 && d.Step == 1);
        Assert.Equal(level, row.ParameterID);
        // the entry's prop and start buttons: plain buttons (a blank prefab would answer the guide's asks for a pet card)
        GameObject button = Button("PropGuideButton");
        GameObject second = Button("PropGuideStart");
        GuideTriggerCheck linkCheck = TriggerPanel(GuideTriggerData.TriggerType.TriggerType_Link, button, second);
        GuideTriggerCheck check = null;
        try
        {
            // The first level's link guide is not for this level: nothing fires.
            game.Player.Do("frames 2");
            Assert.False(GuideTriggerManager.instance.IsGuideIng);
            UnityEngine.Object.Destroy(linkCheck.gameObject);
            game.Player.Do("frames 1");

            check = TriggerPanel(GuideTriggerData.TriggerType.TriggerType_GoLevelBefore_Prop1, button, second);
            game.Player.Do("frames 2");
            Assert.True(GuideTriggerManager.instance.IsGuideIng);
            Assert.Contains("11|" + level + "|1", game.Screen());
            Assert.Contains("GuideUIBackground", game.Screen());

            game.Player.Do("click Canvas/PropGuideButton");
            Assert.Equal(2, GuideTriggerManager.instance.guideTriggerData.Step);
            Assert.Contains("11|" + level + "|2", game.Screen());

            game.Player.Do("click Canvas/PropGuideStart");
            Assert.False(GuideTriggerManager.instance.IsGuideIng);
            Assert.True(GuideTriggerManager.instance.ReadGuideDataFromLocal(row.ID));
            Assert.DoesNotContain("11|" + level + "|", game.Screen());

            // Once done, it does not fire again.
            check.FristTrigger();
            Assert.False(GuideTriggerManager.instance.IsGuideIng);
        }
        finally
        {
            if (check != null) UnityEngine.Object.Destroy(check.gameObject);
            UnityEngine.Object.Destroy(button);
            UnityEngine.Object.Destroy(second);
            game.Player.Do("frames 1");
            GuideTriggerManager.instance.ClearSaveGuideData();
            GuideTriggerManager.instance.guideTriggerData = null;
            GuideTriggerManager.instance.IsGuideIng = false;
            GuideTriggerManager.instance.curGuideType = GuideTriggerData.TriggerType.TriggerType_None;
        }
    }

    [Fact]
    public void TheStoryOfALevelShowsItsLinesOnce()
    {
        // The map scene holds the story manager.
        StoryDataManager manager = StoryDataManager.GetInstance();
        Assert.NotNull(manager);
        // A player who has not seen it yet.
        WelrotroSave.SetString("StoryLocalData", string.Empty, true);
        StoryLocalData.GetInstance().InitStoryData();
        bool over = false;
        try
        {
            manager.AddStoryOverCallBack(() => over = true);
            manager.OnEvent(1001, "1");
            Assert.True(manager.isShowStoryNow());
            game.Player.Do("frames 40");
            Assert.Contains("小丸子，今天要去冒险吗？", game.Screen());

            StoryBoard board = UnityEngine.Object.FindObjectOfType<StoryBoard>();
            board.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
            game.Player.Do("frames 2");
            board.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
            Assert.Contains("嗯！我会小心的！", game.Screen());
            board.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
            game.Player.Do("frames 1");

            Assert.True(over);
            Assert.False(manager.isShowStoryNow());
            Assert.Null(UnityEngine.Object.FindObjectOfType<StoryBoard>());
            Assert.True(StoryLocalData.GetInstance().HasCompleteStory(1));

            // Seen once: the level's story does not come again.
            manager.OnEvent(1001, "1");
            Assert.False(manager.isShowStoryNow());
        }
        finally
        {
            manager.AddStoryOverCallBack(null);
            foreach (StoryBoard b in UnityEngine.Object.FindObjectsOfType<StoryBoard>()) UnityEngine.Object.Destroy(b.gameObject);
            game.Player.Do("frames 1");
        }
    }

    [Fact]
    public void ANewFunctionPanelOpensAfterItsLevelAndAnswersItsButton()
    {
        Transform parent = GameObject.Find("Canvas").transform;
        bool clicked = false;
        Assert.False(GuideDataManager.instance.CheckShowNewFunctionPanel(parent, () => clicked = true, 2, null));
        Assert.True(GuideDataManager.instance.CheckShowNewFunctionPanel(parent, () => clicked = true, 4, null));
        NewFunctionPanel panel = UnityEngine.Object.FindObjectOfType<NewFunctionPanel>();
        Assert.NotNull(panel);
        game.Player.Do("frames 40");
        panel.ClickSure();
        Assert.True(clicked);
        UnityEngine.Object.Destroy(panel.gameObject);
        game.Player.Do("frames 1");
    }

    [Fact]
    public void TheGuideTablesLoad()
    {
        Assert.NotEmpty(GuideMapElementDataList.GetInstance().elementList);
        Assert.Equal(5, GuideMapElementDataList.GetInstance().elementList[0].levelID);
        Assert.False(string.IsNullOrEmpty(WelroTro.Data.LoadingTip.TipDataList.GetInstance().GetTipDescription()));
    }

    // ---- 24: settings ----

    static T Opened<T>(string cloneName) where T : Component
    {
        // The dialog the settings plane instantiates from its prefab field: the prefab's script on the copy.
        GameObject copy = GameObject.Find("Canvas").transform.Find(cloneName).gameObject;
        return copy.GetComponent<T>() ?? copy.AddComponent<T>();
    }

    [Fact]
    public void SettingsSwitchMusicAndSoundAndShowCreditsAndSupport()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        bool music = data.playerMusic, sound = data.playerSound;
        game.Player.Do("open SetPlaneDialog");
        SetPlaneDialog plane = UnityEngine.Object.FindObjectOfType<SetPlaneDialog>();
        try
        {
            Assert.Contains(WelrotroLanguage.GetInstance().GetText("Credits_btn"), game.Screen());
            plane.ButtonClick(plane.music);
            plane.ButtonClick(plane.voice);
            Assert.Equal(!music, data.playerMusic);
            Assert.Equal(!sound, data.playerSound);
            Assert.Equal(music, plane.StopMusic.activeSelf);
            data.saveData(true);
            var loaded = new PlayerData();
            loaded.init();
            Assert.Equal(!music, loaded.playerMusic);
            Assert.Equal(!sound, loaded.playerSound);

            plane.ButtonClick(plane.Credits);
            CloseCreditsDialog credits = Opened<CloseCreditsDialog>("CreditsPrefab(Clone)");
            game.Player.Do("frames 2");
            Assert.Contains(WelrotroLanguage.GetInstance().GetText("Credits_details").Split('\n')[0], game.Screen());
            UnityEngine.Object.Destroy(credits.gameObject);

            game.Player.Do("open SetPlaneDialog");
            plane = UnityEngine.Object.FindObjectsOfType<SetPlaneDialog>().Last();
            plane.ButtonClick(plane.Support);
            CloseSupportDialog support = Opened<CloseSupportDialog>("SupportPrefab(Clone)");
            game.Player.Do("frames 2");
            Assert.Contains(WelrotroLanguage.GetInstance().GetText("Support_details"), game.Screen());
            UnityEngine.Object.Destroy(support.gameObject);
        }
        finally
        {
            foreach (SetPlaneDialog p in UnityEngine.Object.FindObjectsOfType<SetPlaneDialog>()) UnityEngine.Object.Destroy(p.gameObject);
            data.playerMusic = music;
            data.playerSound = sound;
            data.saveData(true);
            game.Player.Do("frames 1");
        }
    }

    [Fact]
    public void TheMusicSliderSetsTheSavedVolume()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        float volume = data.playerMusicValue;
        // the map's settings button
        MainMap_Change.changeInstance.GoToSetting();
        Setting setting = UnityEngine.Object.FindObjectOfType<Setting>();
        try
        {
            game.Player.Do("frames 1");
            Assert.Equal(volume, setting.MusicSlider.value);
            setting.MusicSlider.value = 0.25f;
            setting.OnMusicValueChange();
            Assert.Equal(0.25f, data.playerMusicValue);
            Assert.Equal(0.25f, WelrotroAudioSource.GetInstance().musicAudio.volume);

            GamePlayer.Click(setting.transform.Find("TopBtns/UserBtn").gameObject);
            Assert.True(setting.ObjUser.activeSelf);
            Assert.False(setting.ObjSound.activeSelf);
            // The account tab shows the bind state the player's channel and binding give (not bound here).
            Assert.False(NativeManager.Instance.isWeiboBind);
            Assert.True(new[] { setting.type1, setting.type2, setting.type3, setting.type4 }[setting.GetShowState() - 1].activeSelf);
        }
        finally
        {
            setting.OnClickClose();
            data.playerMusicValue = volume;
            game.Player.Do("frames 1");
        }
    }

    [Fact]
    public void TheLanguageDialogSwitchesTheTexts()
    {
        game.Player.Do("open SetPlaneDialog");
        SetPlaneDialog plane = UnityEngine.Object.FindObjectOfType<SetPlaneDialog>();
        plane.ButtonClick(plane.Languages);
        SetLanguagesDialog dialog = Opened<SetLanguagesDialog>("LanguagesPrefab(Clone)");
        try
        {
            game.Player.Do("frames 2");
            Assert.Equal("语言", dialog.title.text);
            Transform buttons = dialog.transform.Find("背景");
            Assert.NotNull(buttons.Find("CN"));
            dialog.ButtonClick(buttons.Find("EN").gameObject);
            Assert.Equal("Language", dialog.title.text);
            Assert.Equal("EN", WelrotroLanguage.GetCurLanguageType());
            Assert.Equal("Credits", WelrotroLanguage.GetInstance().GetText("Credits_btn"));
        }
        finally
        {
            WelrotroLanguage.SetCurLanguageType("CN");
            WelrotroLanguage.GetInstance().ReLoadData();
            UnityEngine.Object.Destroy(dialog.gameObject);
            game.Player.Do("frames 1");
        }
    }

    [Fact]
    public void BindingAskesTheDeviceAndTheServersAnswerMarksTheAccount()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        game.Player.Do("open BindDialog");
        BindDialog dialog = UnityEngine.Object.FindObjectOfType<BindDialog>();
        int before = game.Sent("LoginGame/updatebingWeiboToken").Count;
        dialog.OnClickBind();
        game.Player.Do("frames 5");
        // The device's stand-in never signs in to Weibo: nothing is sent, the dialog stays.
        Assert.Equal(before, game.Sent("LoginGame/updatebingWeiboToken").Count);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<BindDialog>());
        UnityEngine.Object.Destroy(dialog.gameObject);

        bool? result = null;
        HttpManager.GetInstance().SendPost(new RQOrderBind(), new RPOrderBind((ok, objs) => result = ok), true);
        game.RunUntil(() => result.HasValue);
        Assert.True(result);
        Assert.Equal(LinesDefine.WeiBoChannelId.ToString(), game.Sent("LoginGame/bingWeiboAccount").Last()["bindchannelid"]);
    }

    [Fact]
    public void ARefusedBindShowsTheServersMessage()
    {
        game.Answer("LoginGame/bingWeiboAccount", "{\"status\":0,\"info\":{\"message\":\"该微博已绑定其他账号\"},\"data\":{}}");
        bool? result = null;
        HttpManager.GetInstance().SendPost(new RQOrderBind(), new RPOrderBind((ok, objs) => result = ok), true);
        game.RunUntil(() => result.HasValue);
        game.Restore("LoginGame/bingWeiboAccount");
        Assert.False(result);
        Assert.Contains("该微博已绑定其他账号", game.Screen());
    }

    // ---- 25: sweepstake ----

    // The wheel's dialog as its prefab holds it (it puts its parts on the scene's player-info canvas).
    sealed class Wheel : IDisposable
    {
        public readonly sweepstake1 wheel;
        readonly Spine.SkeletonData skeleton;
        readonly Spine.Animation turn;

        public Wheel()
        {
            wheel = Prefab("Sweepstake1").AddComponent<sweepstake1>();
            wheel.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            // The wheel's turning animation calls the game back ("huidiao") when it stops.
            skeleton = wheel.skeleanimation.GetComponent<SkeletonAnimation>().skeletonDataAsset.GetSkeletonData(false);
            turn = new Spine.Animation("zhuanpan", 0.5f);
            turn.Events.Add(new Spine.Event(0.4f, new Spine.EventData("huidiao")) { String = "huidiao" });
            skeleton.Animations.Add(turn);
        }

        public void Dispose()
        {
            skeleton.Animations.Remove(turn);
            UnityEngine.Object.Destroy(wheel.gameObject);
            foreach (Sweepstakeup up in UnityEngine.Object.FindObjectsOfType<Sweepstakeup>()) UnityEngine.Object.Destroy(up.gameObject);
        }
    }

    [Fact]
    public void TheWheelDrawsFreeOnceThenForDiamondsAndGivesTheGold()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        int free = data.sweepstakeGiveTime;
        int draws = data.ShakeTreeNumber;
        float diamonds = data.playerDiamonds;
        data.sweepstakeGiveTime = 0;
        data.ShakeTreeNumber = 3;
        data.playerDiamonds = 120;
        float golds = data.playerGolds;
        int sent = game.Sent("PlayerLuckDrawAction/luckDraw").Count;
        using (var w = new Wheel())
        {
            game.Player.Do("frames 2");
            w.wheel.StartSweepStake();
            Assert.True(game.RunUntil(() => data.sweepstakeGiveTime == 86400));
            Assert.Equal(sent + 1, game.Sent("PlayerLuckDrawAction/luckDraw").Count);
            Assert.Equal(3, data.ShakeTreeNumber);
            Assert.Equal(120, data.playerDiamonds);

            // The wheel stops: the prize shows, closing it gives the gold.
            Assert.True(game.RunUntil(() => UnityEngine.Object.FindObjectOfType<Sweepstakeup>() != null, 100));
            Sweepstakeup prize = UnityEngine.Object.FindObjectOfType<Sweepstakeup>();
            game.Player.Do("frames 1");
            Assert.Equal("200", prize.jinbishuqian.text);
            prize.Sweeps1Exit();
            Assert.Equal(golds + 200, data.playerGolds);
            game.Player.Do("frames 1");

            // The next one is paid: 50 diamonds and one of the day's draws.
            w.wheel.StartSweepStake();
            Assert.True(game.RunUntil(() => data.ShakeTreeNumber == 2));
            Assert.Equal(70, data.playerDiamonds);
            Assert.Equal(sent + 2, game.Sent("PlayerLuckDrawAction/luckDraw").Count);
        }
        data.sweepstakeGiveTime = free;
        data.ShakeTreeNumber = draws;
        data.playerDiamonds = diamonds;
        game.Player.Do("frames 1");
    }

    [Fact]
    public void APaidDrawWithoutDiamondsShowsTheGamesMessage()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        int free = data.sweepstakeGiveTime;
        float diamonds = data.playerDiamonds;
        data.sweepstakeGiveTime = 86400;
        data.playerDiamonds = 10;
        int sent = game.Sent("PlayerLuckDrawAction/luckDraw").Count;
        using (var w = new Wheel())
        {
            game.Player.Do("frames 2");
            w.wheel.StartSweepStake();
            game.Player.Do("frames 5");
            Assert.Contains("钻石不足请及时充值", game.Screen());
            Assert.Equal(sent, game.Sent("PlayerLuckDrawAction/luckDraw").Count);
            Assert.Equal(10, data.playerDiamonds);
        }
        data.sweepstakeGiveTime = free;
        data.playerDiamonds = diamonds;
        game.Player.Do("frames 1");
    }

    [Fact]
    public void ARefusedDrawShowsTheServersMessage()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        int free = data.sweepstakeGiveTime;
        data.sweepstakeGiveTime = 0;
        game.Answer("PlayerLuckDrawAction/luckDraw", "{\"status\":0,\"info\":{\"message\":\"今日免费次数已用完\"},\"data\":{}}");
        using (var w = new Wheel())
        {
            game.Player.Do("frames 2");
            w.wheel.StartSweepStake();
            Assert.True(game.RunUntil(() => game.Screen().Contains("今日免费次数已用完")));
            Assert.Equal(0, data.sweepstakeGiveTime);
        }
        game.Restore("PlayerLuckDrawAction/luckDraw");
        data.sweepstakeGiveTime = free;
        game.Player.Do("frames 1");
    }

    [Fact]
    public void TheFortuneCatsFreeDrawIsCountedAndGivesItsPrize()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        int free = data.LuckyFreeGiveTime;
        float golds = data.playerGolds;
        data.LuckyFreeGiveTime = 0;
        sweepstake cat = Prefab("FortuneCat").AddComponent<sweepstake>();
        Spine.SkeletonData skeleton = cat.skeleanimation.skeletonDataAsset.GetSkeletonData(false);
        var run = new Spine.Animation("zhaocaimao_run", 0.5f);
        run.Events.Add(new Spine.Event(0.4f, new Spine.EventData("huidiao")) { String = "huidiao" });
        skeleton.Animations.Add(run);
        try
        {
            game.Player.Do("frames 2");
            cat.StartSweepStake();
            Assert.True(game.RunUntil(() => data.LuckyFreeGiveTime == 86400));
            Assert.True(game.RunUntil(() => UnityEngine.Object.FindObjectOfType<Sweepstakeup>() != null, 100));
            Sweepstakeup prize = UnityEngine.Object.FindObjectOfType<Sweepstakeup>();
            Assert.Equal("500", prize.jinbishuqian.text);
            prize.SweepsExit();
            Assert.Equal(golds + 500, data.playerGolds);
        }
        finally
        {
            skeleton.Animations.Remove(run);
            UnityEngine.Object.Destroy(cat.gameObject);
            foreach (Sweepstakeup up in UnityEngine.Object.FindObjectsOfType<Sweepstakeup>()) UnityEngine.Object.Destroy(up.gameObject);
            data.LuckyFreeGiveTime = free;
            data.playerGolds = golds;
            game.Player.Do("frames 1");
        }
    }

    // ---- 26: share and five-star rating ----

    [Fact]
    public void FiveStarRatingGivesItsRewardOnce()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        float golds = data.playerGolds;
        int status = data.fiveStarRewardStatus;
        game.Player.Do("open FiveStarRequestBoard");
        FiveStarRequestBoard board = UnityEngine.Object.FindObjectOfType<FiveStarRequestBoard>();
        // the player answers once the board shows (its art pack loaded)
        Assert.True(game.RunUntil(() => board.ShowPannel.activeSelf));
        bool? result = null;
        LinesGameHttpByPhp.GetInstance().ReceiveFiveStarRewardByPHP(ok => { board.ReceiveFiveStarRewardCallBack(ok); result = ok; });
        game.RunUntil(() => result.HasValue);
        Assert.True(result);
        Assert.Equal(golds + 100, data.playerGolds);
        Assert.Equal(1, data.fiveStarRewardStatus);
        Assert.True(board.rewardBoard.activeSelf);
        Assert.False(board.requestBoard.activeSelf);
        board.ClickSure();

        // Given once: the server refuses the second, the game shows its message and takes the board away.
        game.Answer("PlayerAction/fiveStar", "{\"status\":0,\"info\":[{\"message\":\"已经领取过五星好评奖励\"}],\"data\":[]}");
        game.Player.Do("open FiveStarRequestBoard");
        board = UnityEngine.Object.FindObjectOfType<FiveStarRequestBoard>();
        result = null;
        LinesGameHttpByPhp.GetInstance().ReceiveFiveStarRewardByPHP(ok => { board.ReceiveFiveStarRewardCallBack(ok); result = ok; });
        game.RunUntil(() => result.HasValue);
        game.Restore("PlayerAction/fiveStar");
        game.Player.Do("frames 1");
        Assert.False(result);
        Assert.Equal(golds + 100, data.playerGolds);
        Assert.Contains("已经领取过五星好评奖励", game.Screen());
        Assert.Null(UnityEngine.Object.FindObjectOfType<FiveStarRequestBoard>());
        data.fiveStarRewardStatus = status;
    }

    [Fact]
    public void TheRatingAndShareAsksAreAnsweredOnce()
    {
        WelrotroSave.SetInt("PLAYER_CLICK_FIVESTAR", 0, true);
        WelrotroSave.SetInt("PLAYER_CLICK_SHARE", 0, true);
        game.Player.Do("open FiveStarEvaluationDialog");
        FiveStarEvaluationDialog rating = UnityEngine.Object.FindObjectOfType<FiveStarEvaluationDialog>();
        rating.ButtonClick(rating.SureBtn);
        game.Player.Do("open ShareDialog");
        ShareDialog share = UnityEngine.Object.FindObjectOfType<ShareDialog>();
        share.ButtonClick(share.SureBtn);
        game.Player.Do("frames 1");
        Assert.Equal(1, WelrotroSave.GetInt("PLAYER_CLICK_FIVESTAR"));
        Assert.Equal(1, WelrotroSave.GetInt("PLAYER_CLICK_SHARE"));
        Assert.Null(UnityEngine.Object.FindObjectOfType<FiveStarEvaluationDialog>());
        Assert.Null(UnityEngine.Object.FindObjectOfType<ShareDialog>());
    }

    [Fact]
    public void ALevelShareRewardIsGivenOnce()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        float golds = data.playerGolds;
        // The win screen the share button sits on (not woken: the battle's own start is not needed for its share).
        GameObject win = Frames.Placeholder("MapLevelWinShare");
        win.SetActive(false);
        win.transform.SetParent(GameObject.Find("Canvas").transform, false);
        MapLevelWin screen = win.AddComponent<MapLevelWin>();
        try
        {
            int sent = game.Sent("PlayerLevelAction/addLevelShareReward").Count;
            screen.ShowAddGold();
            Assert.True(game.RunUntil(() => data.playerGolds == golds + 100));
            Assert.Equal(((int)LinesDefine.ShareRewardType.ShareTypeWeiBoWin).ToString(), game.Sent("PlayerLevelAction/addLevelShareReward")[sent]["type"]);

            game.Answer("PlayerLevelAction/addLevelShareReward", "{\"status\":0,\"info\":{\"message\":\"今天已经领取过分享奖励了\"},\"data\":{}}");
            screen.ShowAddGold();
            Assert.True(game.RunUntil(() => game.Screen().Contains("今天已经领取过分享奖励了")));
            Assert.Equal(golds + 100, data.playerGolds);
        }
        finally
        {
            game.Restore("PlayerLevelAction/addLevelShareReward");
            UnityEngine.Object.Destroy(win);
            data.playerGolds = golds;
            game.Player.Do("frames 1");
        }
    }

    // ---- 27: game notices ----

    [Fact]
    public void TheGameNoticesListAndShowOnTheBoard()
    {
        bool? result = null;
        GameNoticeDataManager.GetInstance().GetGameNotice(ok => result = ok);
        game.RunUntil(() => result.HasValue);
        Assert.True(result);
        var notices = GameNoticeDataManager.GetInstance().noticeContents;
        Assert.Equal(2, notices.Count);
        Assert.Contains("服务器维护", notices[0]);
        Assert.Equal(PlayerInfo.instance.playerData.channelID != -1 ? PlayerInfo.instance.playerData.channelID.ToString() : "10961003", game.Sent("PlayerAction/getNoticeList").Last()["channelID"]);

        // The cover's notice board shows a notice it is given.
        GameObject cover = Frames.Placeholder("CoverNotice");
        cover.SetActive(false);
        cover.transform.SetParent(GameObject.Find("Canvas").transform, false);
        CoverNoticeManager manager = cover.AddComponent<CoverNoticeManager>();
        GameNoticeDataManager.GetInstance().noticeData = new CoverNoticeData { noticeTitle = "公告", noticeContent = notices[1] };
        manager.GetNoticeBack(true);
        Assert.True(manager.noticeBoard.gameObject.activeSelf);
        Assert.Equal(notices[1], manager.noticeBoard.content.text);
        Assert.Equal("公告", manager.noticeBoard.Title.text);
        manager.noticeBoard.ClickClose();
        game.Player.Do("frames 1");
        Assert.Null(GameNoticeDataManager.GetInstance().noticeData);
        Assert.Null(UnityEngine.Object.FindObjectOfType<CoverNoticeManager>());
    }

    [Fact]
    public void ARefusedNoticeListShowsTheServersMessage()
    {
        game.Answer("PlayerAction/getNoticeList", "{\"status\":0,\"info\":{\"message\":\"公告获取失败\"},\"data\":[]}");
        bool? result = null;
        GameNoticeDataManager.GetInstance().GetGameNotice(ok => result = ok);
        game.RunUntil(() => result.HasValue);
        game.Restore("PlayerAction/getNoticeList");
        Assert.False(result);
        Assert.Contains("公告获取失败", game.Screen());
    }

    // ---- 28: garden ----

    [Fact]
    public void TheGardensPlantsComeFromTheTableAndGrowIntoTheSave()
    {
        PlayerPlantDataManager garden = PlayerPlantDataManager.GetInstance();
        Assert.Equal(3, garden.gardenData.list.Count);
        Assert.Equal("向日葵", WelroTro.Data.Plant.PlantDataList.GetInstance().GetData(1).PlantName);
        // The base pot of the config is the player's from the start.
        Assert.Equal(1, garden.GetPlantData(1).PotAlreadyHave);
        Assert.Equal(1, garden.GetMaxPotData().PlantID);

        garden.GetPlant(1);
        garden.GetPlant(2);
        garden.GetPot(2);
        garden.SaveData();
        Assert.Equal(2, garden.GetMaxPlantData().PlantID);

        garden.InitPlayerPlantData();
        Assert.Equal(1, garden.GetPlantData(2).PlantAlreadyHave);
        Assert.Equal(1, garden.GetPlantData(2).PotAlreadyHave);
        Assert.Equal(0, garden.GetPlantData(3).PlantAlreadyHave);
        int ensure = garden.GetPlantData(2).PotEnsureLevel;
        Assert.InRange(ensure, 12, 15);
    }

    // ---- 29: native bridge ----

    [Fact]
    public void TheNativeBridgeAnswersNotSignedInUnpaidAndNoShare()
    {
        // the start button's loader started the bridge
        Assert.NotNull(GameObject.Find("NativeManager").GetComponent<JalvabexGameManager>());
        Assert.False(NativeManager.Instance.IsLogin());

        string login = null;
        bool? paid = null;
        bool bound = false, shared = false;
        NativeManager.Instance.Login(info => login = info);
        NativeManager.Instance.Pay(new GameUser("100001"), new GameProduct("1", "1", "钻石", "60钻石", 600, "12|60", ""), ok => paid = ok);
        NativeManager.Instance.GotoWBAuth(() => bound = true);
        NativeManager.Instance.WeixinShare(() => shared = true, "t", "d", "", 1, 1);
        game.Player.Do("frames 5");
        Assert.Null(login);
        Assert.Null(paid);
        Assert.False(bound);
        Assert.False(shared);

        // A Weibo share asks a player who did not sign in with Weibo to do so, and gives nothing.
        NativeManager.Instance.SendWeiBoMessage("分享", "", () => shared = true, true);
        game.Player.Do("frames 2");
        Assert.False(shared);
        Assert.Contains("请退出游戏，使用微博账号登录", game.Screen());
    }
}
