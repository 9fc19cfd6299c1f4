/*
 * Drives the daily mission through saved player status, restarts and the Page14DailyMission
 * screen. Begin stores a streak dated some days back and starts the program over, Open switches to
 * the page and lets it settle, and Click taps a button's centre and runs one frame. The assertions
 * then read Config, the saved keys, and the labels and buttons the host recorded. Slot status is a
 * '#'-joined list of five numbers, and the tests expect 1 for an unpaid slot and 2 for a paid one.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DailyMissionTests : GameTest
{
    static int Get(string key)
    {
        return PlayerGameStatusSys.GetInt(key);
    }

    /// <summary>
    /// Saves the streak as of daysAgo days back and starts the program over it.
    /// </summary>
    void Begin(int daysAgo, int letters, int series, int days = 2, string status = "0#0#0#0#0#")
    {
        // A negative daysAgo dates the last completion in the future, which the streak test uses
        // for a clock set back.
        PlayerGameStatusSys.SetInt("completedDay", Page14DailyMission.getCurrentDay() - daysAgo);
        PlayerGameStatusSys.SetInt("LetterCount", letters);
        PlayerGameStatusSys.SetInt("seriesDays", series);
        PlayerGameStatusSys.SetInt("dailyMissionDays", days);
        PlayerGameStatusSys.SetString("word", "abcde");
        // Null leaves DailyMissionStatus unwritten, for the case with no saved slots.
        if (status != null)
        {
            PlayerGameStatusSys.SetString("DailyMissionStatus", status);
        }
        PlayerGameStatusSys.Flush();
        Restart();
    }

    void Open()
    {
        UISwitcher.SwitchPage(UIPageName.Page14DailyMission);
        EngineHost.Wait(0.1f);
    }

    static void Click(Rect r)
    {
        EngineHost.Click(r.x + r.width / 2, r.y + r.height / 2);
        EngineHost.Step();
    }

    void NewWord()
    {
        Assert.NotEqual("abcde", Config.word);
        Assert.Contains(Config.word, Config.words);
        Assert.Equal(Config.word, PlayerGameStatusSys.GetString("word"));
        Assert.Equal(1, Config.dailyMissionDays);
    }

    [Fact]
    public void StartKeepsTheDaysWordAndDrawsOneWhenThereIsNone()
    {
        Begin(0, 3, 2);
        Assert.Equal("abcde", Config.word);
        Assert.Equal(3, Config.letterCount);
        Assert.Equal(2, Config.seriesDays);

        Begin(0, 0, 0, 0);
        NewWord();
    }

    [Fact]
    public void ADayAfterAFinishedWordTheStreakMovesOnAndAfterALongerGapOrABackwardClockItResets()
    {
        // Five letters a day ago means yesterday's word was finished, so the streak goes from 2 to
        // 3, the letter count restarts at 0 and a new word is drawn.
        Begin(1, 5, 2);
        Assert.Equal(3, Config.seriesDays);
        Assert.Equal(0, Config.letterCount);
        Assert.Equal(0, Get("LetterCount"));
        NewWord();

        // With only three letters a day ago, the streak stays at 2 and the unfinished word and its
        // letters carry over.
        Begin(1, 3, 2);
        Assert.Equal(2, Config.seriesDays);
        Assert.Equal(3, Config.letterCount);
        Assert.Equal("abcde", Config.word);

        // A gap of two days, or a completion dated a day ahead, drops the streak to 0 and dates
        // completedDay today.
        foreach (int ago in new[] { 2, -1 })
        {
            Begin(ago, 5, 3);
            Assert.Equal(0, Config.seriesDays);
            Assert.Equal(0, Config.letterCount);
            Assert.Equal(Page14DailyMission.getCurrentDay(), Get("completedDay"));
            NewWord();
        }
    }

    [Fact]
    public void AStreakMovingOnToANewCycleOrANewCycleWithNoSavedSlotsLocksEverySlot()
    {
        Begin(0, 5, 0, 2, null);
        Open();
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Config.dailyMissionList);

        // Moving a streak of 4 on by one day resets every slot, even ones saved as paid, and
        // leaves no claim button.
        Begin(1, 5, 4, 2, "2#2#2#2#2#");
        Open();
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Config.dailyMissionList);
        Assert.Empty(EngineHost.buttons);
    }

    [Fact]
    public void TheScreenShowsTheWordWithItsLettersTheTimeToMidnightAndTheSlots()
    {
        Begin(0, 2, 3, 2, "2#1#2#0#0#");
        Open();
        string[] l = EngineHost.labels.ToArray();
        TimeSpan left = TimeSpan.Parse(l[0]);
        Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - left).TotalSeconds, -2, 2);
        // After the countdown label come the word's five letters in capitals, then the two letters
        // collected so far.
        Assert.Equal(new[] { "A", "B", "C", "D", "E", "A", "B" }, l.Skip(1).Take(7));
        Assert.Equal(new[] { 2, 1, 2, 0, 0 }, Config.dailyMissionList);
        Assert.Equal(720 / 2.125f, Assert.Single(EngineHost.buttons).y);
    }

    [Fact]
    public void ClaimingPaysTheSlotsGoldAnEarlierDayAtOnceTodayOnlyWithFiveLetters()
    {
        PlayerGameStatusSys.SetInt("Gold", 100);
        Begin(0, 3, 2, 2, "1#2#1#0#0#");
        Open();
        Click(Assert.Single(EngineHost.buttons));
        EngineHost.Wait(0.1f);
        Rect ok = Assert.Single(EngineHost.buttons);
        Click(ok);
        EngineHost.Wait(0.1f);
        // The first claim pays 200, raising gold from 100 to 300. The third slot, also unpaid,
        // gets its button only after two pickups bring the letters from 3 to 5, and it then pays
        // 600, for 900 in all, with GoldByPresent and gainGold going from 200 to 800.
        Assert.Equal(300, GameConfig.Products.GoldCount);
        Assert.Equal("300", Text("TitleMenuButton/TitleButton/GoldButton/Label"));
        Assert.Equal(200, Get("GoldByPresent"));
        Assert.Equal(200, Get("gainGold"));
        Assert.Empty(EngineHost.buttons);

        GameObject motor = new GameObject("Motor");
        motor.tag = GameObjectTagName.MotorAI.ToString();
        Collider rider = motor.AddComponent<Collider>();
        for (int i = 0; i < 2; i++)
        {
            new GameObject("Letter").AddComponent<LetterTrigger>().SendMessage("OnTriggerEnter", rider);
        }
        EngineHost.Wait(0.1f);
        Click(Assert.Single(EngineHost.buttons));
        EngineHost.Wait(0.1f);
        Click(ok);
        EngineHost.Wait(0.1f);
        Assert.Equal(900, GameConfig.Products.GoldCount);
        Assert.Equal(800, Get("GoldByPresent"));
        Assert.Equal(800, Get("gainGold"));

        Restart();
        Assert.Equal(900, GameConfig.Products.GoldCount);
        Assert.Equal(800, Get("gainGold"));
        Open();
        Assert.Equal(new[] { 2, 2, 2, 0, 0 }, Config.dailyMissionList);
        Assert.Empty(EngineHost.buttons);
    }

    [Fact]
    public void TheFifthSlotShowsAStopButtonThenPaysTheRandomPrizeItStopsAt()
    {
        Begin(0, 5, 4, 2, "2#2#2#2#1#");
        Open();
        Rect fifth = Assert.Single(EngineHost.buttons);
        Click(fifth);
        EngineHost.Wait(0.1f);
        // The stop button is the only rect besides the fifth slot's; the first click stops the
        // draw but leaves the slot at 1, and the second click pays.
        Rect stop = EngineHost.buttons.Single(r => !r.Equals(fifth));
        Click(stop);
        EngineHost.Wait(0.1f);
        Assert.Equal(1, Config.dailyMissionList[4]);
        string prize = EngineHost.labels.Last();
        for (int i = 0; i < 10; i++)
        {
            EngineHost.Step();
            Assert.Equal(prize, EngineHost.labels.Last());
        }
        Click(stop);
        EngineHost.Wait(0.1f);
        string key = prize.StartsWith("金币") ? "Gold" : prize.StartsWith("氮气") ? "Nitrogen" : prize.StartsWith("盾牌") ? "Invincible" : "Missile";
        int n = int.Parse(prize.Split('x')[1]);
        // A gold prize is expected to pay 1500 whatever its count; other prizes add their count to
        // their own key and pay no gold.
        Assert.Equal(key == "Gold" ? 1500 : n, Get(key));
        Assert.Equal(key == "Gold" ? 1500 : 0, Get("GoldByPresent"));
        Assert.Equal(key == "Gold" ? 1500 : 0, Get("gainGold"));
        Assert.Equal(2, Config.dailyMissionList[4]);
        Assert.Empty(EngineHost.buttons);
        Restart();
        Assert.Equal("2#2#2#2#2#", PlayerGameStatusSys.GetString("DailyMissionStatus"));
    }
}
