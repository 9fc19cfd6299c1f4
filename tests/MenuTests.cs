/*
 * Drives the menu pages through the GameTest helpers and checks what they show and where their
 * buttons lead. Most tests seed saved values or GameConfig first and flush them before Start, so
 * the scene reads them when it is built. Then they tap paths under the page root and check the
 * active page, labels and visible objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// P3 prefixes paths on the main menu page, and Bar prefixes buttons on the title bar. Both are
    /// relative to the "Camera/Pages/" root that Page adds.
    /// </summary>
    const string P3 = "Page3ShowPage/", Bar = "TitleMenuButton/TitleButton/";

    /// <summary>
    /// Leaves Page3ShowPage shown, the page that the home page's start button opens.
    /// </summary>
    void Menu()
    {
        Start();
        Tap("Page1HomePage/StartButton");
    }

    void ToBeginGame()
    {
        Start();
        ToRaceSetup();
    }

    /// <summary>
    /// Stores the value under the enum's name and flushes at once, so the next Start or Restart
    /// reads it.
    /// </summary>
    static void Save(GameDataKey key, int value)
    {
        PlayerGameStatusSys.SetInt(key.ToString(), value);
        PlayerGameStatusSys.Flush();
    }

    bool Enabled(string button)
    {
        return Page(P3 + button).GetComponent<UIButton>().isEnabled;
    }

    /// <summary>
    /// Clears the label before tapping, so a tap that shows no tip returns "" rather than the
    /// previous tip's text.
    /// </summary>
    string Tip(string button)
    {
        Page(P3 + "Tip/Anim/Label").GetComponent<UILabel>().text = "";
        Tap(P3 + button);
        return Text(P3 + "Tip/Anim/Label");
    }

    [Fact]
    public void TitleBarCountsCupsEmeraldsAndGoldAndItsButtonsWork()
    {
        Save(GameDataKey.Gold, 10000);
        Save(GameDataKey.Emerald, 7);
        GameConfig.SceneMode[1].Ranking = 0;
        PlayerGameStatusSys.Flush();
        ToBeginGame();
        // Ranking 0 on one mode counts one cup. The total is every mode of every track:
        // Modes.Count × Scenes.Count.
        Assert.Equal("1/" + GameConfig.Modes.Count * GameConfig.Scenes.Count, Text(Bar + "CupButton/Label"));
        Assert.Equal("7", Text(Bar + "DiamondButton/Label"));
        Assert.Equal("10000", Text(Bar + "GoldButton/Label"));

        Tap("Page6BeginGame/StageProperty/Props1/Buy1");
        // Column 1 of a Stageproperty row is the gold price. The title bar's gold count drops by
        // it as soon as the prop is bought.
        Assert.Equal((10000 - Config.Stageproperty[0, 1]).ToString(), Text(Bar + "GoldButton/Label"));

        Tap(Bar + "GoldButton");
        Assert.Equal("Page18StorePage", ActivePage());
        Tap(Bar + "BackButton");
        Assert.Equal("Page6BeginGame", ActivePage());
        // The diamond button leads to the same store page as the gold button.
        Tap(Bar + "DiamondButton");
        Assert.Equal("Page18StorePage", ActivePage());
        Tap(Bar + "SettingButton");
        Assert.True(Config.isSetting);
        Assert.True(Shown("TitleMenuButton/SettingPage"));
    }

    [Fact]
    public void BackWalksTheMenuHomeAndThereAsksThePhoneToQuit()
    {
        Start();
        Assert.Equal("Page1HomePage", ActivePage());
        Assert.False(Shown("TitleMenuButton"));
        ToRaceSetup();
        Assert.Equal("Page6BeginGame", ActivePage());
        Assert.True(Shown("TitleMenuButton"));
        // Each Back steps one page toward home, the reverse of the taps made by ToRaceSetup.
        foreach (string page in new[] { "Page5ModePage", "Page4SelectScenes", "Page3ShowPage", "Page1HomePage" })
        {
            Back();
            Assert.Equal(page, ActivePage());
        }
        Assert.False(Shown("TitleMenuButton"));

        // On the home page, Back only logs that the quit dialog is shown and leaves the page in
        // place.
        Assert.Contains("quit dialog is shown", Logged(Back));
        Assert.Equal("Page1HomePage", ActivePage());
    }

    [Fact]
    public void BackGoesWhereItCameFromUnlessARuleOrAHookedPageDecides()
    {
        ToBeginGame();
        Tap("Page6BeginGame/Bottom/ChangeMoto");
        Assert.Equal("Page11RefitPage", ActivePage());
        Back();
        Assert.Equal("Page6BeginGame", ActivePage());
        // Back from the refit page goes to race setup even after a detour through the store and a
        // direct switch back to the refit page.
        Tap("Page6BeginGame/Bottom/ChangeMoto");
        Tap(Bar + "GoldButton");
        UISwitcher.SwitchPage(UIPageName.Page11RefitPage);
        Back();
        Assert.Equal("Page6BeginGame", ActivePage());

        // The bike shop's Back goes to the main menu, whatever page opened it.
        UISwitcher.SwitchPage(UIPageName.Page10BuyMoto);
        Back();
        Assert.Equal("Page3ShowPage", ActivePage());

        UISwitcher.SwitchPage(UIPageName.Page7Achievement);
        Back();
        // Page7Achievement decides its own Back target through PageAfterClosing.
        Assert.Equal(Page7Achievement.PageAfterClosing.ToString(), ActivePage());

        // The newbie pack page hides the title bar and ignores Back.
        UISwitcher.SwitchPage(UIPageName.Page2NewbiePacks);
        Assert.False(Shown("TitleMenuButton"));
        Back();
        Assert.Equal("Page2NewbiePacks", ActivePage());

        // A race must have been started before the main race page and the game-over page are
        // switched to. Both hide the title bar and ignore Back.
        UISwitcher.SwitchPage(UIPageName.Page6BeginGame);
        Tap("Page6BeginGame/Bottom/StartGame");
        foreach (UIPageName name in new[] { UIPageName.Page17MainPage, UIPageName.Page7GameOver })
        {
            UISwitcher.SwitchPage(name);
            Assert.False(Shown("TitleMenuButton"));
            Back();
            Assert.Equal(name.ToString(), ActivePage());
        }
    }

    [Fact]
    public void MainMenuEnablesTheUnlockedBikeAndItsButtonsOpenTheirPages()
    {
        Menu();
        Assert.True(Enabled("GamePlayButton"));
        Assert.True(Enabled("ShowRefitButton"));
        // The first bike's clone under motoList is active.
        Assert.True(LoadResourcesMoto.motoList.transform.FindChild(GameConfig.Motos[0].Name + "(Clone)").gameObject.activeSelf);
        // Each pair is a button and the page it opens; Back from each of these pages returns to
        // the main menu.
        foreach (string[] b in new[] { new[] { "GamePlayButton", "Page4SelectScenes" }, new[] { "ShowMotoButton", "Page10BuyMoto" }, new[] { "ShowRefitButton", "Page11RefitPage" }, new[] { "ShowMallButton", "Page18StorePage" } })
        {
            Tap(P3 + b[0]);
            Assert.Equal(b[1], ActivePage());
            Back();
            Assert.Equal("Page3ShowPage", ActivePage());
        }
        // These three buttons open overlays, so only their visibility is checked, not the active
        // page.
        Tap(P3 + "AchievementButton");
        Assert.True(Shown("Page13Achievement"));
        Tap(P3 + "RewardButton");
        Assert.True(Shown(P3 + "LoginAwardsWindow"));
        Tap(P3 + "TelNumberButton");
        Assert.True(Shown("TelNumberPage"));
    }

    [Fact]
    public void ALockedBikeDisablesPlayAndRefitAndGuidesANewPlayerToBuy()
    {
        // Bike index 1 starts locked, as the disabled play and refit buttons show, and the finger
        // guide is shown to point a new player at the shop.
        GameConfig.Motos.CurrentIndex = 1;
        Menu();
        Assert.False(Enabled("GamePlayButton"));
        Assert.False(Enabled("ShowRefitButton"));
        Assert.True(ComponentFactory.Get<FingerConduct>().IsShowing());

        Tap(P3 + "ShowMotoButton");
        // Opening the bike shop moves the guide to step 2; leaving it with Back hides the guide.
        Assert.Equal(2, PlayerGameStatusSys.GetInt(GameDataKey.FingerConductStep.ToString()));
        Back();
        Assert.False(ComponentFactory.Get<FingerConduct>().IsShowing());
    }

    [Fact]
    public void TheTipClosesWhenItsAnimationEndsAndShowsAgainOnTheNextTip()
    {
        Menu();
        Tap(P3 + "ChampionButton");
        Assert.True(Shown(P3 + "Tip"));
        // The tip hides once 1.5 s have passed, and the next tap shows it again.
        EngineHost.Wait(1.5f);
        Assert.False(Shown(P3 + "Tip"));
        Tap(P3 + "ChampionButton");
        Assert.True(Shown(P3 + "Tip"));
    }

    [Fact]
    public void ChampionshipAndRankingWaitForTheGuideThenRankingNeedsNetworkAndAName()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        // At guide step 10, championship and ranking both give TipMsg1 and stay closed; step 11
        // lets the championship open.
        Save(GameDataKey.FingerConductStep, 10);
        Menu();
        Assert.Equal(Localization.Get("TipMsg1"), Tip("ChampionButton"));
        Assert.Equal(Localization.Get("TipMsg1"), Tip("RankingButton"));
        Assert.False(Shown(P3 + "Championship"));

        Save(GameDataKey.FingerConductStep, 11);
        Tap(P3 + "ChampionButton");
        Assert.True(Shown(P3 + "Championship"));
        // Ranking checks the network before the player name, so with no network it tips
        // NetworkAgain.
        Assert.Equal(Localization.Get("NetworkAgain"), Tip("RankingButton"));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // This first tap's text is not checked; the next one, with network but no saved name, must
        // give TipMsg2.
        Tip("RankingButton");
        Assert.Equal(Localization.Get("TipMsg2"), Tip("RankingButton"));
        PlayerGameStatusSys.SetString(GameDataKey.PersonName.ToString(), "Ann");
        Tap(P3 + "RankingButton");
        Assert.True(Shown(P3 + "RankingView"));
    }

    [Fact]
    public void BadgesCountRewardsAndTheLoginAwardsOpenHalfASecondAfterTheCountChanges()
    {
        // The seeded online time, gained gold and a lottery date of today lead to badge counts of
        // 3 rewards and 2 achievements.
        Save(GameDataKey.FingerConductStep, 12);
        Save(GameDataKey.OnlineTime, 10 * 60);
        Save(GameDataKey.gainGold, 100000);
        PlayerGameStatusSys.Set(GameDataKey.IsTodayFirstLottery.ToString(), DateTime.Now);
        PlayerGameStatusSys.Flush();
        Menu();
        Assert.Equal("3", Text(P3 + "RewardButton/Prompt/Label"));
        Assert.Equal("2", Text(P3 + "AchievementButton/Prompt/Label"));
        Assert.False(Shown(P3 + "LoginAwardsWindow"));
        // The login awards window opens 0.5 s after the reward count changes, not at once.
        EngineHost.Wait(0.5f);
        Assert.True(Shown(P3 + "LoginAwardsWindow"));

        // Coming back to the menu with an unchanged count does not reopen the window, even after 1
        // s.
        Page(P3 + "LoginAwardsWindow").SetActive(false);
        Back();
        Tap("Page1HomePage/StartButton");
        EngineHost.Wait(1f);
        Assert.False(Shown(P3 + "LoginAwardsWindow"));

        // With yesterday's lottery date and the update flag set, the count becomes 4 and the
        // window opens again 0.5 s later.
        PlayerGameStatusSys.Set(GameDataKey.IsTodayFirstLottery.ToString(), DateTime.Now.AddDays(-1));
        Config.RewardDataConfig.updateRewardCount = true;
        EngineHost.Wait(0.1f);
        Assert.Equal("4", Text(P3 + "RewardButton/Prompt/Label"));
        Assert.False(Shown(P3 + "LoginAwardsWindow"));
        EngineHost.Wait(0.5f);
        Assert.True(Shown(P3 + "LoginAwardsWindow"));
    }

    [Fact]
    public void GiftsAreOfferedFromTheSavedAwardsAndOpenTheirAward()
    {
        // An AwardValue of "1#0#0#0#0", together with bike 2 unlocked, offers GiftMiddle with
        // Gift3 and GiftSuper with Gift4.
        PlayerGameStatusSys.SetString(GameDataKey.AwardValue.ToString(), "1#0#0#0#0");
        GameConfig.Motos[2].Unlocked = true;
        PlayerGameStatusSys.Flush();
        Menu();
        Assert.Equal(GameConfig.Products[ProductType.GiftMiddle].Name, Text(P3 + "ShowFirstPayAward/BtnGift/Label"));
        Assert.True(Shown(P3 + "ShowFirstPayAward/BtnGift/Gift3"));
        Assert.Equal(GameConfig.Products[ProductType.GiftSuper].Name, Text(P3 + "ShowGoodAward/BtnGoodGift/Label"));
        Assert.True(Shown(P3 + "ShowGoodAward/BtnGoodGift/Gift4"));
        Tap(P3 + "ShowFirstPayAward/BtnGift");
        Assert.True(Shown("PageAward/Better"));
        // Opening the best award hides the better one, so only one award panel shows.
        Tap(P3 + "ShowGoodAward/BtnGoodGift");
        Assert.True(Shown("PageAward/Best"));
        Assert.False(Shown("PageAward/Better"));

        // An empty AwardValue is rewritten to "0#0#0#0#0" when the menu opens. The gift then reads
        // FirstPayAward and opens the Null award.
        PlayerGameStatusSys.SetString(GameDataKey.AwardValue.ToString(), "");
        Back();
        Tap("Page1HomePage/StartButton");
        Assert.Equal("0#0#0#0#0", PlayerGameStatusSys.GetString(GameDataKey.AwardValue.ToString()));
        Assert.Equal(Localization.Get("FirstPayAward"), Text(P3 + "ShowFirstPayAward/BtnGift/Label"));
        Tap(P3 + "ShowFirstPayAward/BtnGift");
        Assert.True(Shown("PageAward/Null"));
    }
}
