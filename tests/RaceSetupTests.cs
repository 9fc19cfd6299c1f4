/*
 * Tests the race-setup flow: the track page with its unlock popup, the mode page with its arrows,
 * records, cups, locks and gold-race countdown, and the race setup page with its bike carousel,
 * props and packs. Helpers seed gold or rankings and flush them before Start. Restart then checks
 * that purchases and unlocks survive a new run over the same saved data.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RaceSetupTests : GameTest
{
    /// <summary>
    /// P4, P5 and P6 prefix paths on the track, mode and race setup pages.
    /// </summary>
    const string P4 = "Page4SelectScenes/", P5 = "Page5ModePage/Content/", P6 = "Page6BeginGame/";

    /// <summary>
    /// Taps from the home page through the main menu to the track page.
    /// </summary>
    void ToTracks()
    {
        Tap("Page1HomePage/StartButton");
        Tap("Page3ShowPage/GamePlayButton");
    }

    void ToModes()
    {
        ToTracks();
        Tap(P4 + "Scenes/BtnScenes1");
    }

    /// <summary>
    /// Sets gold through Products.GoldCount and flushes it, so it is in place before Start.
    /// </summary>
    static void Gold(int gold)
    {
        GameConfig.Products.GoldCount = gold;
        PlayerGameStatusSys.Flush();
    }

    /// <summary>
    /// Selects a track, then gives its first `modes` modes Ranking 3. For example, Ranked(1, 4)
    /// ranks modes 0–3 of track index 1. A later call changes the current track again.
    /// </summary>
    static void Ranked(int scene, int modes)
    {
        GameConfig.Scenes.CurrentIndex = scene;
        for (int i = 0; i < modes; i++)
        {
            GameConfig.SceneMode[i].Ranking = 3;
        }
        PlayerGameStatusSys.Flush();
    }

    [Fact]
    public void TracksOpenModesOrTheUnlockPopupAndBackClosesThePopupFirst()
    {
        Start();
        ToModes();
        Assert.Equal("Page5ModePage", ActivePage());
        Back();
        // Track 2 starts locked, so tapping it opens the unlock popup, which shows " x" followed
        // by the track's price.
        Tap(P4 + "Scenes/BtnScenes2");
        Assert.True(Shown(P4 + "UnLockScenes"));
        Assert.Equal(" x" + GameConfig.Scenes[1].Price, Text(P4 + "UnLockScenes/Unlock/Desc/SpriteCurr/Label"));
        // Back closes the popup first and only then leaves the page.
        Back();
        Assert.False(Shown(P4 + "UnLockScenes"));
        Assert.Equal("Page4SelectScenes", ActivePage());
        Back();
        Assert.Equal("Page3ShowPage", ActivePage());
    }

    [Fact]
    public void UnlockingATrackNeedsThePreviousOneAndGoldElseAPackOrTheStore()
    {
        Gold(60000);
        Start();
        ToTracks();
        // Track 3 needs track 2 unlocked first. Its unlock button only shows MsgInfo for under 2
        // s, and neither the track nor the gold changes.
        Tap(P4 + "Scenes/BtnScenes3");
        Tap(P4 + "UnLockScenes/Unlock/BtnCurr");
        Assert.True(Shown(P4 + "MsgInfo"));
        EngineHost.Wait(2f);
        Assert.False(Shown(P4 + "MsgInfo"));
        Assert.False(GameConfig.Scenes[2].Unlocked);
        Assert.Equal(60000, GameConfig.Products.GoldCount);

        Tap(P4 + "UnLockScenes/UnLockBg/btnClose");
        Tap(P4 + "Scenes/BtnScenes2");
        Tap(P4 + "UnLockScenes/Unlock/BtnCurr");
        Assert.False(Shown(P4 + "UnLockScenes"));
        Assert.False(Shown(P4 + "Scenes/BtnScenes2/lock"));
        // Restart shows that the unlock and the payment were saved.
        Restart();
        Assert.True(GameConfig.Scenes[1].Unlocked);
        Assert.Equal(60000 - GameConfig.Scenes[1].Price, GameConfig.Products.GoldCount);

        ToTracks();
        Tap(P4 + "Scenes/BtnScenes3");
        // The offered pack is the product that GetProduct picks for track 3's price.
        ProductAttribute pack = GameConfig.Products.GetProduct(GameConfig.Scenes[2].Price, 0);
        Assert.Contains("Billing: " + pack.Name + " " + pack.Price + " unpaid", Logged(() => Tap(P4 + "UnLockScenes/Unlock/BtnCurr")));
        Assert.False(GameConfig.Scenes[2].Unlocked);
        // 60000 minus track 2's price is 10000 here, so that price is 50000. Being short of gold
        // bills the pack as unpaid and leaves both track 3 and the gold unchanged.
        Assert.Equal(10000, GameConfig.Products.GoldCount);
        Assert.Equal("Page4SelectScenes", ActivePage());
        // Unlock-all without enough gold opens the store instead and unlocks nothing.
        Tap(P4 + "UnLockScenes/Unlock/BtnAll");
        Assert.Equal("Page18StorePage", ActivePage());
        Assert.False(GameConfig.Scenes[3].Unlocked);

        Back();
        Tap(P4 + "Scenes/BtnScenes3");
        // With billing answering paid, the pack's gold is added to the 10000.
        Billing.AnswerPaidForTest(true);
        Tap(P4 + "UnLockScenes/Unlock/BtnCurr");
        Assert.Equal(10000 + pack.Gold, GameConfig.Products.GoldCount);
    }

    [Fact]
    public void UnlockAllTakes200000AndOpensTracksTwoToFour()
    {
        Gold(250000);
        Start();
        ToTracks();
        Tap(P4 + "Scenes/BtnScenes4");
        // Unlock-all takes 200000 of the 250000, leaving 50000, and opens the track indexes 1–3
        // behind buttons 2–4.
        Tap(P4 + "UnLockScenes/Unlock/BtnAll");
        Assert.False(Shown(P4 + "UnLockScenes"));
        for (int i = 2; i <= 4; i++)
        {
            Assert.False(Shown(P4 + "Scenes/BtnScenes" + i + "/lock"));
        }
        Restart();
        Assert.Equal(50000, GameConfig.Products.GoldCount);
        Assert.True(GameConfig.Scenes[1].Unlocked && GameConfig.Scenes[2].Unlocked && GameConfig.Scenes[3].Unlocked);
    }

    [Fact]
    public void ArrowsMoveThroughTheModesAndGoOnOpensRaceSetup()
    {
        Start();
        ToModes();
        Assert.Equal("1 - 1", Text(P5 + "Title"));
        Assert.Equal(GameConfig.Modes[0].Name, Text(P5 + "modeName"));
        Assert.False(Shown(P5 + "IsCup/lock"));
        // The left arrow from mode 1 wraps to the last mode, which is locked; the right arrow
        // wraps back.
        Tap(P5 + "ArrowLeft");
        Assert.Equal("1 - " + GameConfig.Modes.Count, Text(P5 + "Title"));
        Assert.True(Shown(P5 + "IsCup/lock"));
        Tap(P5 + "ArrowRight");
        Assert.Equal("1 - 1", Text(P5 + "Title"));
        Tap("Page5ModePage/Bottom/goonGame");
        Assert.Equal("Page6BeginGame", ActivePage());
    }

    [Fact]
    public void ModeShowsItsTargetsRecordCupAndLock()
    {
        // Ranking 0 shows the gold cup, and ranking 2 on the next mode shows copper.
        GameConfig.SceneMode[0].Ranking = 0;
        GameConfig.SceneMode[0].Score = 125;
        GameConfig.SceneMode[1].Ranking = 2;
        GameConfig.SceneMode[1].Score = 15000;
        PlayerGameStatusSys.Flush();
        Start();
        ToModes();
        ModeAttribute m = GameConfig.Modes[0];
        Assert.Equal(string.Format(m.Desc, m.FinishCondation, m.TimeLimit), Text(P5 + "modeDesInfo"));
        // The target time Rank[1] is shown as minutes and two-digit seconds.
        Assert.Equal(string.Format("{0}:{1:00}.000", m.Rank[1] / 60, m.Rank[1] % 60), Text(P5 + "Second"));
        // The timed record 125 reads "2:05.000", 2 minutes 5 seconds.
        Assert.Equal(string.Format(Localization.Get("MyRecord"), "") + "2:05.000", Text(P5 + "Record"));
        UISprite cup = Page(P5 + "IsCup/Sprite").GetComponent<UISprite>();
        Assert.Equal("mode_cup_gold", cup.spriteName);

        Tap(P5 + "ArrowRight");
        Assert.Equal("1 - 2", Text(P5 + "Title"));
        Assert.Equal(GameConfig.Modes[1].Rank[0] + Localization.Get("Feng"), Text(P5 + "First"));
        // The second mode keeps a score with the Feng suffix rather than a time.
        Assert.Equal(string.Format(Localization.Get("MyRecord"), "15000" + Localization.Get("Feng")), Text(P5 + "Record"));
        Assert.Equal("mode_cup_copper", cup.spriteName);
        Assert.False(Shown(P5 + "IsCup/lock"));

        // Mode 4 is locked with no cup sprite. Go-on shows modeUnlockHint for under 2 s and stays
        // on the mode page.
        Tap(P5 + "ArrowRight");
        Tap(P5 + "ArrowRight");
        Assert.True(Shown(P5 + "IsCup/lock"));
        Assert.Equal("", cup.spriteName);
        Tap("Page5ModePage/Bottom/goonGame");
        Assert.Equal(Localization.Get("modeUnlockHint"), Text(P5 + "IsCup/Msg/Label"));
        Assert.True(Shown(P5 + "IsCup/Msg"));
        EngineHost.Wait(2f);
        Assert.False(Shown(P5 + "IsCup/Msg"));
        Assert.Equal("Page5ModePage", ActivePage());
    }

    [Fact]
    public void AGoldRaceInThisTrackWithinTheHourShowsTheCountdown()
    {
        // The order matters: the second call leaves track 0 current, with every track's first four
        // modes ranked.
        Ranked(1, 4);
        Ranked(0, 4);
        Start();
        ToModes();
        Tap(P5 + "ArrowLeft");
        Tap(P5 + "ArrowLeft");
        // Two left arrows from mode 1 reach the gold mode, which shows no countdown until a gold
        // race has been played.
        Assert.Equal(ModeType.Gold, GameConfig.Modes.CurrentType);
        Assert.Equal("", Text(P5 + "IsCup/DownTime"));
        Tap("Page5ModePage/Bottom/goonGame");
        Tap(P6 + "Bottom/StartGame");
        Assert.Equal("Page17MainPage", ActivePage());

        Restart();
        ToModes();
        Tap(P5 + "ArrowLeft");
        Assert.Equal("", Text(P5 + "IsCup/DownTime"));
        Tap(P5 + "ArrowLeft");
        // After a gold race, the same mode shows a countdown in hh:mm:ss form with hour 00. Go-on
        // is refused with GoldPlayHint for under 2 s.
        Assert.Matches(@"^00:[0-6]\d:[0-5]\d$", Text(P5 + "IsCup/DownTime"));
        Tap("Page5ModePage/Bottom/goonGame");
        Assert.Equal("Page5ModePage", ActivePage());
        Assert.Equal(Localization.Get("GoldPlayHint"), Text(P5 + "IsCup/Msg/Label"));
        Assert.True(Shown(P5 + "IsCup/Msg"));
        EngineHost.Wait(2f);
        Assert.False(Shown(P5 + "IsCup/Msg"));

        Back();
        GameConfig.Scenes[1].Unlocked = true;
        // A start time 24.5 hours back clears track 1's countdown.
        Config.GoldPlayStartTime[0] = DateTime.Now.AddHours(-24.5);
        Tap(P4 + "Scenes/BtnScenes1");
        Assert.Equal("", Text(P5 + "IsCup/DownTime"));
        Back();
        // Track 2's gold mode, shown as "2 - 5", has no countdown and may be started.
        Tap(P4 + "Scenes/BtnScenes2");
        Assert.Equal("2 - 5", Text(P5 + "Title"));
        Assert.Equal("", Text(P5 + "IsCup/DownTime"));
        Tap("Page5ModePage/Bottom/goonGame");
        Assert.Equal("Page6BeginGame", ActivePage());
    }

    [Fact]
    public void StartGameStartsTheRaceOnTheChosenBikeAndReportsTheMission()
    {
        // Unlocking bike 2 shows the carousel. One right tap goes from bike 0 to 2, skipping the
        // locked bike 1.
        GameConfig.Motos[2].Unlocked = true;
        PlayerGameStatusSys.Flush();
        Start();
        ToRaceSetup();
        Assert.True(Shown(P6 + "CenterButton"));
        Tap(P6 + "CenterButton/RightButton");
        Assert.Equal(2, GameConfig.Motos.CurrentIndex);
        Assert.Equal(Localization.Get("MotoSkillDanQi") + "+2s", Text(P6 + "MotoSkill/AttributeBg/Sprite1/Label"));
        // Starting logs the mission as "1 - 1" and the account.
        string log = Logged(() => Tap(P6 + "Bottom/StartGame"));
        Assert.Equal("Page17MainPage", ActivePage());
        Assert.Equal(2, GameConfig.Motos.CurrentIndex);
        Assert.Contains("TD mission begin: 1 - 1", log);
        Assert.Contains("TD account: 1", log);
    }

    [Fact]
    public void CarouselRunsOverUnlockedBikesOnlyWrapsAndIgnoresTapsWhileSliding()
    {
        Start();
        ToRaceSetup();
        // With only bike 0 unlocked, the carousel and the skill labels stay hidden.
        Assert.False(Shown(P6 + "CenterButton"));
        Assert.False(Shown(P6 + "MotoSkill/AttributeBg/Sprite1"));
        Back();
        GameConfig.Motos[2].Unlocked = true;
        GameConfig.Motos[4].Unlocked = true;
        Tap("Page5ModePage/Bottom/goonGame");
        Assert.True(Shown(P6 + "CenterButton"));
        Tap(P6 + "CenterButton/RightButton");
        // A second tap while the first slide runs is ignored, so the index stays at 2 until the 1
        // s wait lets the next tap through.
        Tap(P6 + "CenterButton/RightButton");
        Assert.Equal(2, GameConfig.Motos.CurrentIndex);
        EngineHost.Wait(1f);
        Tap(P6 + "CenterButton/RightButton");
        Assert.Equal(4, GameConfig.Motos.CurrentIndex);
        // Bike 4 shows three skill labels with their bonuses.
        Assert.Equal(Localization.Get("MotoSkillDanQi") + "+5s", Text(P6 + "MotoSkill/AttributeBg/Sprite1/Label"));
        Assert.Equal(Localization.Get("MotoSkillJinBi") + "+15%", Text(P6 + "MotoSkill/AttributeBg/Sprite2/Label"));
        Assert.Equal(Localization.Get("MotoSkillTianLei") + "+2", Text(P6 + "MotoSkill/AttributeBg/Sprite3/Label"));
        EngineHost.Wait(1f);
        // The carousel wraps from bike 4 to 0, and left from 0 back to 4.
        Tap(P6 + "CenterButton/RightButton");
        Assert.Equal(0, GameConfig.Motos.CurrentIndex);
        EngineHost.Wait(1f);
        Tap(P6 + "CenterButton/LeftButton");
        Assert.Equal(4, GameConfig.Motos.CurrentIndex);
    }

    [Fact]
    public void PropsAreBoughtWithGoldOrOfferedAsAPackAndPrivilegePacksOpen()
    {
        GameDataKey[] keys = { GameDataKey.Missile, GameDataKey.Nitrogen, GameDataKey.Invincible };
        // Row n of Stageproperty is a prop: column 1 holds its price and column 0 the count a
        // purchase gives. The gold is one more than all three prices together.
        int cost = Config.Stageproperty[0, 1] + Config.Stageproperty[1, 1] + Config.Stageproperty[2, 1];
        Gold(cost + 1);
        Start();
        ToRaceSetup();
        for (int n = 0; n < 3; n++)
        {
            Tap(P6 + "StageProperty/Props" + (n + 1) + "/Buy" + (n + 1));
            // The prop's info line ends with the count just bought.
            Assert.EndsWith(" " + Config.Stageproperty[n, 0], Text(P6 + "StageProperty/Props" + (n + 1) + "/Info"));
        }
        ProductAttribute pack = GameConfig.Products.GetProduct(Config.Stageproperty[0, 1], 0);
        // With 1 gold left, another purchase bills the pack for that price. The gold, the missile
        // count and the page are left as they were.
        Assert.Contains("Billing: " + pack.Name, Logged(() => Tap(P6 + "StageProperty/Props1/Buy1")));
        Assert.Equal(1, GameConfig.Products.GoldCount);
        Assert.Equal(Config.Stageproperty[0, 0], PlayerGameStatusSys.GetInt(keys[0].ToString()));
        Assert.Equal("Page6BeginGame", ActivePage());

        // The privilege packs page opens; Restart then shows that the gold and the three prop
        // counts were saved.
        Tap(P6 + "BuyPrivilegePacks");
        Assert.True(Shown("PagePrivilegePacks"));
        Restart();
        Assert.Equal(1, GameConfig.Products.GoldCount);
        for (int n = 0; n < 3; n++)
        {
            Assert.Equal(Config.Stageproperty[n, 0], PlayerGameStatusSys.GetInt(keys[n].ToString()));
        }
    }

    [Fact]
    public void ClosingThePrivilegePackPageReadsThePropCountsAgain()
    {
        Start();
        ToRaceSetup();
        Tap(P6 + "BuyPrivilegePacks");
        // The count changes while the packs page is open, and closing the page shows the new 7.
        PlayerGameStatusSys.SetInt(GameDataKey.Missile.ToString(), 7);
        Tap("PagePrivilegePacks/Close");
        Assert.False(Shown("PagePrivilegePacks"));
        Assert.EndsWith(" 7", Text(P6 + "StageProperty/Props1/Info"));
    }

    [Fact]
    public void ADebugBuildTogglesTestModeAndUnlocksALockedModeAfterItsHint()
    {
        Start();
        // isDebugBuild is set after Start, so only code run later sees it.
        Debug.isDebugBuild = true;
        ToModes();
        // A click near the lower-left area of the mode page toggles test mode; Step runs one frame
        // so it takes effect.
        EngineHost.Click(Screen.width * 0.2f, Screen.height * 0.92f);
        EngineHost.Step();
        Assert.True(Config.isTestMode);
        Tap(P5 + "ArrowRight");
        Tap("Page5ModePage/Bottom/goonGame");
        // In test mode a locked mode still shows its lock and hint. After 0.5 s the lock hides,
        // the message mentions Debug, and the next go-on opens race setup.
        Assert.True(Shown(P5 + "IsCup/lock"));
        EngineHost.Wait(0.5f);
        Assert.False(Shown(P5 + "IsCup/lock"));
        Assert.Contains("Debug", Text(P5 + "IsCup/Msg/Label"));
        Tap("Page5ModePage/Bottom/goonGame");
        Assert.Equal("Page6BeginGame", ActivePage());
    }
}
