using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Rewards for minutes of play, read from StreamingAssets/OnlineReward.xml.
/// </summary>
public static class OnlineRewardConfig
{
    public static bool hasDownloaded;

    public static bool hasLoaded;

    public static List<OnlineRewardAttribute> rewardList = new List<OnlineRewardAttribute>();

    static WWW www;

    public static void Download()
    {
        www = new WWW(Application.streamingAssetsPath + "/OnlineReward.xml");
    }

    public static void CheckDownload()
    {
        // The flag goes true once and is never cleared here; a null www means Download has not
        // been called yet.
        if (!hasDownloaded && www != null && www.isDone)
        {
            hasDownloaded = true;
        }
    }

    /// <summary>
    /// An entry can be received once the saved play time (seconds) reaches its minutes; the
    /// saved OnlineRewardTaken counts the entries already received, in order.
    /// </summary>
    public static void ParseXml()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(www.text);
        int playTime = PlayerGameStatusSys.GetInt(GameDataKey.OnlineTime.ToString());
        int taken = PlayerGameStatusSys.GetInt(GameDataKey.OnlineRewardTaken.ToString());
        // Clearing first lets ParseXml run again without adding the entries twice.
        rewardList.Clear();
        foreach (XmlElement node in doc.DocumentElement.GetElementsByTagName("Reward"))
        {
            OnlineRewardAttribute reward = new OnlineRewardAttribute();
            reward.Minutes = int.Parse(node.GetAttribute("Minutes"));
            // Each entry's list position decides whether it is already taken. With taken 2, the
            // first two Reward nodes are HasReceived whatever the play time. With playTime 600
            // seconds, a third entry of 10 minutes is CanReceive, since 600 >= 10 * 60, and one of
            // 15 minutes is NoReceive.
            if (rewardList.Count < taken)
            {
                reward.State = Config.RewardDataConfig.HasReceived;
            }
            else if (playTime >= reward.Minutes * 60)
            {
                reward.State = Config.RewardDataConfig.CanReceive;
            }
            else
            {
                reward.State = Config.RewardDataConfig.NoReceive;
            }
            rewardList.Add(reward);
        }
        // Both flags are set only after every node has been parsed.
        Config.RewardDataConfig.isOnlineXmlParseCompleted = true;
        Config.RewardDataConfig.updateRewardCount = true;
    }
}

public class OnlineRewardAttribute
{
    public int Minutes;

    public int State;
}
