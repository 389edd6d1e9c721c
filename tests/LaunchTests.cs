/*
 * Launches the game with saved data cleared and checks the splash panel, then the main menu 1.5 s
 * later. The menu shows a zero best score and zero diamonds, the menu music playing, and play text
 * in English or Chinese depending on the UI culture.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void SplashThenMainMenuWithBestScoreDiamondsTextsAndMusic()
    {
        Game.Launch(clearData: true);
        Assert.Contains("[LoadingPanel]", Game.Screen());
        Game.Wait(1.5f);
        string screen = Game.Screen();
        Assert.DoesNotContain("[LoadingPanel]", screen);
        Assert.Contains("playLabel: Tap to Play", screen);
        Assert.Contains("  scoreLabel: 0", screen);
        Assert.Contains("  diamondNumLabel: 0", screen);
        Assert.Contains("music: bgm_MainPanel playing", screen);
    }

    [Fact]
    public void ChineseMachineShowsChineseTexts()
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Game.Launch(clearData: true);
            Game.Wait(1.5f);
            Assert.Contains("playLabel: 点击开始", Game.Screen());
        }
        finally
        {
            // Restored in finally so that a failed assertion does not leave later tests running
            // under zh-CN.
            CultureInfo.CurrentUICulture = before;
        }
    }
}
