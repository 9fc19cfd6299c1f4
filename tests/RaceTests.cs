/*
 * Tests a race from the moment StartGame is tapped: the timed prompts, pause and its settings,
 * restart and leaving the race, sounds, the result page and its ranking rules, achievements, and
 * collecting letters toward the daily mission. Helpers read the visible prompts, drive game over
 * with a chosen finish status, and fake riders entering a letter's trigger. The flow is timed by
 * EngineHost.Wait, so checks fall just before or after each expected change.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    const string P = "Page17MainPage/", G = P + "GamePause/", O = "Page7GameOver/";

    void Race()
    {
        Start();
        Go();
    }

    void Go()
    {
        ToRaceSetup();
        Tap("Page6BeginGame/Bottom/StartGame");
    }

    /// <summary>
    /// Lists the active clones under Messages with "GUI(Clone)" cut off; for example,
    /// "readyGUI(Clone)" reads as "ready". A clone whose name lacks GUI keeps its "(Clone)" suffix.
    /// </summary>
    string On()
    {
        Transform m = GameObject.Find("Messages").transform;
        return string.Join(" ", Enumerable.Range(0, m.childCount).Select(i => m.GetChild(i).gameObject)
            .Where(g => g.activeSelf && g.name.EndsWith("(Clone)")).Select(g => g.name.Replace("GUI(Clone)", "")));
    }

    void At(float wait, string prompts)
    {
        EngineHost.Wait(wait);
        Assert.Equal(prompts, On());
    }

    static AudioSource Music()
    {
        return ComponentFactory.Get<SoundManager>().audio;
    }

    string Sprites()
    {
        return string.Join(" ", new[] { "sound", "perspective", "shock" }.Select(b => Page(G + "PauseSetting/" + b + "/Sprite").GetComponent<UISprite>().spriteName));
    }

    void Toggle()
    {
        foreach (string b in new[] { "sound", "perspective", "shock" })
        {
            Tap(G + "PauseSetting/" + b);
        }
    }

    /// <summary>
    /// The camera's pitch, the x Euler angle of the CameraControl object, which tells the two
    /// perspectives apart.
    /// </summary>
    static float Pitch()
    {
        return GameObject.FindGameObjectWithTag("CameraControl").transform.rotation.eulerAngles.x;
    }

    /// <summary>
    /// A zero delay plus 0.1 s of waiting is enough for the result page to open with the given
    /// status.
    /// </summary>
    void Over(int status)
    {
        Config.finishStatus = status;
        root.GetComponent<UISwitcher>().GameOverDelay(0f);
        EngineHost.Wait(0.1f);
    }

    string Panels()
    {
        return string.Join(" ", new[] { "success", "failed", "again" }.Where(p => Shown(O + p)));
    }

    /// <summary>
    /// Returns ranking, score and the new-record flag of the current mode, separated by spaces, for
    /// example "1 100 True".
    /// </summary>
    static string R(int data, int ranking, bool timed)
    {
        Page7GameOver.SaveRanking(data, ranking, timed);
        SceneModeAttribute c = GameConfig.SceneMode.Current;
        return c.Ranking + " " + c.Score + " " + Page7GameOver.NewRecord.activeSelf;
    }

    static GameObject Letter()
    {
        GameObject l = new GameObject("Letter");
        l.AddComponent<LetterTrigger>();
        return l;
    }

    /// <summary>
    /// The letter receives the rider's collider through SendMessage, and Step runs one frame so the
    /// pickup takes effect. Only the MotorAI tag counts as the rider.
    /// </summary>
    static void Take(GameObject letter, string tag = "MotorAI")
    {
        GameObject rider = new GameObject("rider");
        rider.tag = tag;
        letter.SendMessage("OnTriggerEnter", rider.AddComponent<BoxCollider>());
        EngineHost.Step();
    }

    /// <summary>
    /// Gives the name of the tip's texture, or null when no clone of that tip exists.
    /// </summary>
    static string Tip(string name)
    {
        GameObject g = GameObject.Find(name + "(Clone)");
        return g == null ? null : g.GetComponent<GUITexture>().texture.name;
    }

    [Fact]
    public void StartGameResetsTheRunShowsTheRaceWithReadyAndStopGameClearsItAndLeavesRaceMode()
    {
        Config.currentPlayScore = 9f;
        Race();
        Assert.Equal("Page17MainPage", ActivePage());
        // Starting resets the score from 9 to 0 and enters race mode.
        Assert.Equal(0f, Config.currentPlayScore);
        Assert.Equal(GameMode.MainPlayMode, Config.CurrentMode);
        Assert.Equal("ready", On());
        GameControl.StopGame();
        // StopGame clears the prompts by the next 0.1 s and leaves race mode.
        At(0.1f, "");
        Assert.Equal(GameMode.None, Config.CurrentMode);
    }

    [Fact]
    public void PauseFreezesContinueResumesAndTheTogglesFlipAndAreReadAtTheNextStart()
    {
        Race();
        Tap(P + "PauseButton");
        Assert.True(Shown(P + "GamePause"));
        // Pause freezes time and pauses the audio listener; continue restores both.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Tap(G + "PauseInfo/btnContinue");
        Assert.False(Shown(P + "GamePause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);

        Tap(P + "PauseButton");
        Assert.Equal("pause_btn_sound_on pause_btn_perspective_overlook pause_btn_shock_on", Sprites());
        // The defaults are sound on, overlook at pitch 30 and shock on; one tap each gives off,
        // head at pitch 10, off and volume 0.
        Assert.Equal(30f, Pitch(), 1);
        Toggle();
        Assert.Equal("pause_btn_sound_off pause_btn_perspective_head pause_btn_shock_off", Sprites());
        Assert.Equal(10f, Pitch(), 1);
        Assert.Equal(0f, AudioListener.volume);

        // The toggles are saved, and the camera pitch is already 10 before a race starts.
        Restart();
        Assert.False(Config.isPlaySound);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Config.isCameraHorizontal);
        Assert.False(Config.isShake);
        Assert.Equal(10f, Pitch(), 1);
        Go();
        Tap(P + "PauseButton");
        Assert.Equal("pause_btn_sound_off pause_btn_perspective_head pause_btn_shock_off", Sprites());
        Toggle();
        Assert.Equal("pause_btn_sound_on pause_btn_perspective_overlook pause_btn_shock_on", Sprites());
        Assert.True(Config.isPlaySound && Config.isShake && !Config.isCameraHorizontal);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(30f, Pitch(), 1);
    }

    [Fact]
    public void RestartStartsAgainInPlaceAndSelectHomeStopsReportsAndGoesBackToSetupWithFullMusic()
    {
        Race();
        // Music plays at 0.3 during a race and is back to 1 once the race is left.
        Assert.Equal(0.3f, Music().volume, 3);
        At(1.2f, "go");
        Config.currentPlayScore = 9f;
        Tap(P + "PauseButton");
        Tap(G + "PauseInfo/btnRestart");
        Assert.Equal("Page17MainPage", ActivePage());
        Assert.False(Shown(P + "GamePause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Config.currentPlayScore);
        // Restart replays the prompts from the start: ready by 0.8 s, go by 1.2 s, and the tap
        // hint by 3.2 s.
        At(0.8f, "ready");
        At(0.4f, "go");
        At(2f, "tap tapWord");

        Tap(P + "PauseButton");
        string log = Logged(() => Tap(G + "PauseSetting/selectHome"));
        // Leaving through selectHome reports the mission as failed by exit and returns to race
        // setup unpaused.
        Assert.Contains("TD mission failed: 1 - 1, Mission Exit", log);
        Assert.Equal("Page6BeginGame", ActivePage());
        Assert.Equal(GameMode.None, Config.CurrentMode);
        Assert.False(AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Music().volume);
        Assert.True(Music().isPlaying);
        Tap("Page6BeginGame/Bottom/StartGame");
        Assert.Equal("ready", On());
    }

    [Fact]
    public void PromptsRunReadyGoTapAndTurnForTheirTimesWhetherTheirClipsAreLongerOrShorter()
    {
        Race();
        // Every clip under Messages gets the same length, first longer and then shorter than any
        // prompt. The schedule stays ready, go from 1.2 s, tap from 3.2 s, turn from 6.2 s and
        // nothing by 9.2 s.
        foreach (float length in new[] { 5f, 0.3f })
        {
            Transform m = GameObject.Find("Messages").transform;
            for (int i = 0; i < m.childCount; i++)
            {
                m.GetChild(i).animation.clip.length = length;
            }
            GameControl.PlayGame();
            At(0.8f, "ready");
            At(0.4f, "go");
            At(1.6f, "go");
            At(0.4f, "tap tapWord");
            At(2.6f, "tap tapWord");
            At(0.4f, "turn");
            At(2.6f, "turn");
            At(0.4f, "");
        }
    }

    [Fact]
    public void ATapEndsTheTapHintWithNoTurnBeCarefulLastsTwoSecondsAndResetStopsAll()
    {
        Race();
        At(3.2f, "tap tapWord");
        // A tap on the race page ends the tap hint at once, and no turn prompt follows within 4 s.
        EngineHost.Tap(Page("Page17MainPage"));
        At(0.1f, "");
        At(4f, "");

        MessageSys.isPlayBecareful = true;
        // becareful is shown at 1.8 s and gone by 2.1 s.
        At(1.8f, "becareful");
        At(0.3f, "");

        MessageSys.isPlayBecareful = MessageSys.isPlayReady = true;
        At(0.1f, "becareful ready");
        // isReset clears every shown prompt, and none comes back within 2 s.
        MessageSys.isReset = true;
        At(0.1f, "");
        At(2f, "");

        // Mode index 5 shows no prompt within 3.5 s of starting.
        GameConfig.Modes.CurrentIndex = 5;
        GameControl.PlayGame();
        At(3.5f, "");
    }

    [Fact]
    public void EachSoundModePlaysOnceACrashPlaysGameOverOnceAndSoundOffSilences()
    {
        Race();
        string log = Logged(() =>
        {
            // Each of the four sound modes, held for 1 s, logs its clip once: gold, letter, item
            // and addScore.
            for (int m = 1; m <= 4; m++)
            {
                BgSoundSys.audio_mode = m;
                EngineHost.Wait(1f);
            }
            Config.isCrash = true;
            EngineHost.Wait(2f);
            Config.isCrash = false;
            EngineHost.Wait(0.1f);
            // Clearing the crash flag between two crashes lets gameover play again, so it is
            // logged twice.
            Config.isCrash = true;
            EngineHost.Wait(2f);
        });
        foreach (string c in new[] { "gold", "letter", "item", "addScore" })
        {
            Assert.Single(Regex.Matches(log, " plays " + c + " "));
        }
        Assert.Equal(2, Regex.Matches(log, " plays gameover ").Count);

        Config.isCrash = false;
        // With sound off, nothing plays and all four sources are disabled.
        Config.isPlaySound = false;
        log = Logged(() =>
        {
            BgSoundSys.audio_mode = 1;
            EngineHost.Wait(0.5f);
            Config.isCrash = true;
            EngineHost.Wait(0.5f);
        });
        Assert.DoesNotContain(" plays ", log);
        Assert.All(new[] { "goldSource", "letterSource", "overCarSource", "GameOver" }, s => Assert.False(Page(P + "Sounds/" + s).GetComponent<AudioSource>().enabled));
    }

    [Fact]
    public void GameOverDelayOpensTheResultWithThePanelOfItsStatusTheCupAndTheRecordAndBackStays()
    {
        Race();
        Config.currentCupType = 0;
        Config.currentPlayTime = 100f;
        Config.finishStatus = 1;
        // The result opens between 1.9 and 2.1 s after a 2 s delay. Status 1 gives the success
        // panel, cup type 0 gives gold, and the play time 100 is saved as the score with ranking
        // 0.
        root.GetComponent<UISwitcher>().GameOverDelay(2f);
        EngineHost.Wait(1.9f);
        Assert.Equal("Page17MainPage", ActivePage());
        EngineHost.Wait(0.2f);
        Assert.Equal("Page7GameOver", ActivePage());
        Assert.Equal("success", Panels());
        Assert.Equal("mode_cup_gold", Page(O + "success/Cup").GetComponent<UISprite>().spriteName);
        Assert.True(Shown(O + "success/hintBg/infoRightBg"));
        Assert.Equal(0, GameConfig.SceneMode.Current.Ranking);
        Assert.Equal(100, GameConfig.SceneMode.Current.Score);
        // Back does not leave the result page.
        Back();
        Assert.Equal("Page7GameOver", ActivePage());

        // Status -1 shows the failed panel and 0 the again panel.
        foreach (int s in new[] { -1, 0 })
        {
            GameControl.PlayGame();
            Over(s);
            Assert.Equal(s < 0 ? "failed" : "again", Panels());
        }
    }

    [Fact]
    public void AFailedUntimedRaceSavesItsModesCounterAndTheSaveMeResetKeepsTheRun()
    {
        Race();
        foreach (int m in new[] { 1, 3, 4 })
        {
            GameConfig.Modes.CurrentIndex = m;
            GameControl.PlayGame();
            Config.currentPlayScore = 700f;
            Config.currentProfectOverCar = 12;
            Config.GoldByPlaying = 300;
            Config.currentPlayDistance = 50f;
            Over(-1);
            // The array is indexed by mode: mode 1 keeps the score 700, mode 3 the overtakes 12,
            // and mode 4 the gold 300.
            Assert.Equal(new[] { 0, 700, 0, 12, 300 }[m], GameConfig.SceneMode.Current.Score);
        }
        // A failed race keeps its distance and sets isSaveMe.
        Assert.Equal(50f, Config.currentPlayDistance);
        Assert.True(Config.isSaveMe);
    }

    [Fact]
    public void SaveRankingKeepsTheBetterRankingThenTheLowerTimeOrHigherScoreAndFlagsOnlyNewRecords()
    {
        Race();
        Over(0);
        // After Over(0) the mode holds ranking 4 and score 0, and R sees no new record.
        Assert.Equal("4 0 False", R(0, 4, true));
        Assert.Equal("1 100 True", R(100, 1, true));
        // A worse ranking is ignored even with a lower time. At an equal ranking, the higher time
        // 120 does not replace 100.
        Assert.Equal("1 100 False", R(90, 2, true));
        Assert.Equal("1 100 False", R(120, 1, true));
        Assert.Equal("0 80 True", R(80, 0, true));
        GameConfig.Modes.CurrentIndex = 1;
        Assert.Equal("3 500 True", R(500, 3, false));
        // In untimed mode 1, ranking 2 replaces 3 but the score keeps the higher 500, and no new
        // record is flagged.
        Assert.Equal("2 500 False", R(400, 2, false));
    }

    [Fact]
    public void AReadyAchievementPopsUpBtnGetOpensTheAchievementsAndCloseGoesOnWithFullMusic()
    {
        Race();
        Over(-1);
        // No popup is shown until CompleteDailyMissions is set to 1.
        Assert.False(Page7GameOver.ShowAchievement(UIPageName.Page5ModePage));
        PlayerGameStatusSys.SetInt("CompleteDailyMissions", 1);
        Assert.True(Page7GameOver.ShowAchievement(UIPageName.Page5ModePage));
        Assert.True(Shown(O + "Achievement"));
        Assert.True(Shown(O + "Achievement/Message/Girls/Girl2"));
        Assert.Equal("[" + Localization.Get("Achievement2") + "]", Text(O + "Achievement/Label"));
        // BtnGet opens the achievements over the main menu with music at full volume.
        Tap(O + "Achievement/BtnGet");
        Assert.Equal("Page3ShowPage", ActivePage());
        Assert.True(Shown("Page13Achievement"));
        Assert.Equal(1f, Music().volume);

        Music().volume = 0.3f;
        UISwitcher.SwitchPage(UIPageName.Page7Achievement);
        // Close goes to Page5ModePage, the page earlier passed to ShowAchievement, and restores
        // the music from 0.3 to 1.
        Tap("Page7Achievement/Close");
        Assert.Equal("Page5ModePage", ActivePage());
        Assert.Equal(1f, Music().volume);
    }

    [Fact]
    public void OnlyTheRiderTakesALetterWithItsSoundAndALetterLeftAloneGoesAfterEightSeconds()
    {
        Race();
        GameObject l = Letter();
        // A rider without the MotorAI tag leaves the letter in place.
        Take(l, "Untagged");
        Assert.Same(l, GameObject.Find("Letter"));
        string log = Logged(() =>
        {
            Take(l);
            EngineHost.Wait(0.1f);
        });
        Assert.Null(GameObject.Find("Letter"));
        Assert.Contains(" plays letter ", log);
        // Taking the letter removes it, plays its sound and counts 1.
        Assert.Equal(1, Config.letterCount);

        Letter();
        // A letter left alone is still there at 7.8 s and gone by 8.2 s.
        EngineHost.Wait(7.8f);
        Assert.NotNull(GameObject.Find("Letter"));
        EngineHost.Wait(0.4f);
        Assert.Null(GameObject.Find("Letter"));
        Restart();
        // letterCount survives Restart.
        Assert.Equal(1, Config.letterCount);
    }

    [Fact]
    public void TheFifthLetterCompletesTheMissionOnceAndTipsShowAtMostOnceInFiveSeconds()
    {
        // Seeded counts put the next two letters at the fourth and fifth of the word, with four
        // daily missions done.
        PlayerGameStatusSys.SetInt("LetterCount", 3);
        PlayerGameStatusSys.SetInt("seriesDays", 2);
        PlayerGameStatusSys.SetInt("CompleteDailyMissions", 4);
        PlayerGameStatusSys.Flush();
        Race();
        string w = Config.word;
        Take(Letter());
        EngineHost.Wait(4.7f);
        Assert.Null(Tip("LetterTip"));
        EngineHost.Wait(0.4f);
        // The fourth letter's tip appears between 4.7 and 5.1 s after the pickup, as character 3
        // of Config.word with "_on", and no mission tip comes with it.
        Assert.Equal(w[3] + "_on", Tip("LetterTip"));
        Assert.Null(Tip("MissionTip"));

        Take(Letter());
        // The fifth letter completes the mission at once: the count becomes 5, the status string
        // is saved, and completedDay is set to today.
        Assert.Equal(5, PlayerGameStatusSys.GetInt("CompleteDailyMissions"));
        Assert.Equal("0#0#1#0#0#", PlayerGameStatusSys.GetString("DailyMissionStatus"));
        Assert.Equal(Page14DailyMission.getCurrentDay(), PlayerGameStatusSys.GetInt("completedDay"));
        EngineHost.Wait(1f);
        Assert.Null(Tip("LetterTip"));
        EngineHost.Wait(3.6f);
        Assert.Null(Tip("LetterTip"));
        EngineHost.Wait(0.4f);
        // Its letter tip and the mission tip appear together, about 5 s after the pickup.
        Assert.Equal(w[4] + "_on", Tip("LetterTip"));
        Assert.Equal("missioncompleted", Tip("MissionTip"));
        EngineHost.Wait(5.3f);
        Assert.Null(Tip("LetterTip"));
        Take(Letter());
        // A sixth letter does not count the mission again.
        Assert.Equal(5, PlayerGameStatusSys.GetInt("CompleteDailyMissions"));
    }
}
