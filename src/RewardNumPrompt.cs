/*
 * Counts what is waiting for the player: achievements whose RewardStatus is 1, today's login
 * award, and online rewards in the CanReceive state.
 */
using System;
using UnityEngine;

/// <summary>
/// Counts for the reward badges.
/// </summary>
public static class RewardNumPrompt
{
    public static int getAchievementRewardNum()
    {
        int num = 0;
        foreach (AchievementAttribute achievement in AchievementRewardConfig.getInstance(true).rewardTable.Values)
        {
            if (achievement.RewardStatus == 1)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// 1 while today's login award is not taken.
    /// </summary>
    public static int getLoginRewardNum()
    {
        // A missing key gives DateTime.MinValue, so a player who has never claimed sees 1. A date
        // saved on an earlier day also gives 1, and one saved today gives 0.
        return PlayerGameStatusSys.Get(GameDataKey.LoginRewardDate.ToString(), DateTime.MinValue).Date != DateTime.Now.Date ? 1 : 0;
    }

    public static int getOnlneRewardNum()
    {
        int num = 0;
        // The count reflects rewardList as last parsed; before ParseXml runs, the list is empty
        // and this returns 0.
        foreach (OnlineRewardAttribute reward in OnlineRewardConfig.rewardList)
        {
            if (reward.State == Config.RewardDataConfig.CanReceive)
            {
                num++;
            }
        }
        return num;
    }
}
