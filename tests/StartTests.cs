/*
 * Checks that tapping start on the home page opens the show page, reveals the title menu button,
 * and leaves only the first configured bike active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheHomeButtonOpensTheMainMenuWithBikeZeroShown()
    {
        Start();
        Assert.Equal("Page1HomePage", ActivePage());
        Assert.False(Shown("TitleMenuButton"));

        Tap("Page1HomePage/StartButton");

        Assert.Equal("Page3ShowPage", ActivePage());
        Assert.True(Shown("TitleMenuButton"));
        Transform motos = LoadResourcesMoto.motoList.transform;
        GameObject[] shown = Enumerable.Range(0, motos.childCount).Select(i => motos.GetChild(i).gameObject).Where(m => m.activeSelf).ToArray();
        // Assert.Single fails unless exactly one bike is active, and Unity appends "(Clone)" to
        // the names of instantiated copies.
        Assert.Equal(GameConfig.Motos[0].Name + "(Clone)", Assert.Single(shown).name);
    }
}
