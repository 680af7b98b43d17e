/*
 * Checks what a first launch on a fresh save shows in the main menu and how a round begins, using
 * GameTest's Start, StartRound, Tap and Run helpers. The first test sets the starting numbers
 * other tests build on: 100 coins, 5 keys, 5 diamonds and the base upgrade prices. The second
 * follows a round from its story dialogue to moving traffic.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstLaunchShowsTheMenuTotalsPricesAndCards()
    {
        Start();
        MainUi mui = Script<MainUi>();
        Assert.Equal("Main", Engine.ActiveScene);
        foreach (Text coins in new[] { mui.MainTotalCoins, mui.UpgradeTotalCoins, mui.LuckyDrawTotalCoins }) Assert.Equal("100", coins.text);
        Assert.Equal("5", mui.mainTotalKeys.text);
        Assert.Equal("5", mui.diamondtext.text);
        Assert.All(new[] { mui.firstKey, mui.secondKey, mui.thirdKey, mui.fourthKey, mui.fifthKey }, k => Assert.True(Shown(k)));
        Assert.Equal("150", mui.MainWeaponUpgradeBtnText.text);
        Assert.Equal("150", mui.ArmorUpgradeBtnText.text);
        foreach (Text level in new[] { mui.BoostPickupUpgradeLevelText, mui.MagnetPickupUpgradeLevelText, mui.DoubleBulletsPickupUpgradeLevelText, mui.TwoXPickupUpgradeLevelText })
            Assert.Equal("Level 1", level.text);
        foreach (Text price in new[] { mui.BoostPickupUpgradeBtnText, mui.MagnetPickupUpgradeBtnText, mui.DoubleBulletsPickupUpgradeBtnText, mui.TwoXPickupUpgradeBtnText })
            Assert.Equal("200", price.text);
        Assert.True(Shown(mui.Cars[0]));
        Assert.False(Shown(mui.Cars[1]));
        Assert.True(Shown(mui.DroneUpgrades[0]));
        Assert.Equal("1000", mui.DroneUpgradeBtnCoinTextObj.GetComponent<Text>().text);
        Assert.True(Shown(mui.DiceBtn));
        // Program.Show returns a text dump with name: value lines, and the coin total must appear
        // there too.
        Assert.Contains("MainTotalCoins: 100\n", Program.Show());
    }

    [Fact]
    public void PlayStartsTheStoryAndGoStartsTheTraffic()
    {
        StartRound();
        PlayUi pui = Script<PlayUi>();
        Assert.Equal("Play", Engine.ActiveScene);
        Run(1.5f);
        Assert.True(Shown(pui.convoPanel));
        Assert.StartsWith("(story", pui.T1.text);
        // No lane clone exists before Go, so traffic waits for the player.
        Assert.Null(Obj("LaneData[0](Clone)"));

        Tap("PlayUi.Go");
        float before = pui.RunTimeDistanceCover();
        Run(5);
        Assert.False(Shown(pui.convoPanel));
        // Five seconds at about 50 units per second gives 250, and the range allows 5 either side.
        Assert.InRange(pui.RunTimeDistanceCover() - before, 245, 255);
        Assert.Equal("No", PlayerPrefs.GetString("IsPlayTutorial"));
        Assert.Equal(4, Vehicles().Length);
    }
}
