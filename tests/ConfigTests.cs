using Xunit;

public class ConfigTests : GameTest
{
    [Fact]
    public void ResetGivesCupTypeZeroOnATimedModeAndFourOnAnUntimedOne()
    {
        int timed = -1, untimed = -1;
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
}
