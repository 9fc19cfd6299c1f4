/*
 * Checks Config through the stub engine: which cup type Reset picks for timed and untimed modes,
 * the channel read from the first line of ae_channel.txt, the level-one first-play flag that only
 * the first Reset sets, and how AwardRefresh marks entries.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ConfigTests : GameTest
{
    [Fact]
    public void ResetGivesCupTypeZeroOnATimedModeAndFourOnAnUntimedOne()
    {
        int timed = -1, untimed = -1;
        // The last timed mode and the last untimed mode are kept; if there is no mode of one kind,
        // its index stays -1.
        for (int i = 0; i < GameConfig.Modes.Count; i++)
        {
            if (GameConfig.Modes[i].TimeLimit > 0)
            {
                timed = i;
            }
            else
            {
                untimed = i;
            }
        }
        GameConfig.Modes.CurrentIndex = timed;
        Config.Reset();
        Assert.Equal(0, Config.currentCupType);
        GameConfig.Modes.CurrentIndex = untimed;
        Config.Reset();
        Assert.Equal(4, Config.currentCupType);
    }

    [Fact]
    public void TheChannelIsTheFileFirstLineAndOnItsChannelsLevelOneIsAFirstPlayOnce()
    {
        string assets = Path.Combine(Application.persistentDataPath, "assets");
        Directory.CreateDirectory(assets);
        File.WriteAllText(Path.Combine(assets, "ae_channel.txt"), " kupai \r\nMM\r\n");
        Application.streamingAssetsPath = assets;
        Assert.Equal(ChannelID.KuPai, Config.channelId);
        Config.Reset();
        Assert.True(Config.isFirstPlayLevel1);
        Config.Reset();
        Assert.False(Config.isFirstPlayLevel1);
    }

    [Fact]
    public void AwardRefreshFlagsEveryEntryButZero()
    {
        Assert.Equal("0#1#0#1", Config.AwardRefresh(new[] { "0", "5", "0", "x" }));
        Assert.Equal("1", Config.AwardRefresh(new[] { "2" }));
        Assert.Equal(string.Empty, Config.AwardRefresh(new string[0]));
    }
}
