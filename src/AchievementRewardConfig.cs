using System.Collections;
using UnityEngine;

/// <summary>
/// Achievements worked out from saved counts: gold gained, daily missions completed, gold cups.
/// </summary>
public class AchievementRewardConfig
{
    static AchievementRewardConfig instance;

    // Each row: the count it reads (0 gold gained, 1 daily missions, 2 gold cups) and its target.
    static int[,] targets = new int[,] { { 0, 10000 }, { 0, 100000 }, { 1, 1 }, { 1, 10 }, { 2, 1 }, { 2, GameConfig.Modes.Count * GameConfig.Scenes.Count } };

    public Hashtable rewardTable = new Hashtable();

    AchievementRewardConfig()
    {
        int[] counts = new int[]
        {
            PlayerGameStatusSys.GetInt(GameDataKey.gainGold.ToString()),
            PlayerGameStatusSys.GetInt(GameDataKey.CompleteDailyMissions.ToString()),
            GameConfig.Scenes.GoldCupCount
        };
        for (int i = 0; i < targets.GetLength(0); i++)
        {
            AchievementAttribute achievement = new AchievementAttribute();
            achievement.RewardTitle = Localization.Get("Achievement" + i);
            if (PlayerGameStatusSys.GetBool(GameDataKey.AchievementTaken.ToString() + i))
            {
                achievement.RewardStatus = 2;
            }
            else if (counts[targets[i, 0]] >= targets[i, 1])
            {
                achievement.RewardStatus = 1;
            }
            rewardTable[i] = achievement;
        }
    }

    public static AchievementRewardConfig getInstance(bool refresh)
    {
        if (instance == null || refresh)
        {
            instance = new AchievementRewardConfig();
        }
        return instance;
    }
}

public class AchievementAttribute
{
    public string RewardTitle;

    /// <summary>
    /// 0 not reached, 1 ready, 2 taken.
    /// </summary>
    public int RewardStatus;
}

public static class AchievementRewardPage
{
    public static int itemPosIndex;
}
