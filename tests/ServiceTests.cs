/*
 * Drives the game through GameTest's Start, StartRound, Tap and Run helpers to check each
 * ad-backed or paid reward: rewarded videos for coins, keys, lucky-draw spins and revives, the
 * store's diamond packs, the daily reward calendar and the return notification. A test sets
 * Advertisement.ResultForTest or UnityPurchasing.PaysForTest before tapping to choose whether the
 * ad or the store succeeds. PlayerPrefs keeps the totals and dates between one Start and the next,
 * so a test can seed a save and then launch. Tap names a handler as Class.Method, with an argument
 * after a space where one is passed.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void RewardedVideoForCoinsAddsThemOnce()
    {
        Start();
        MainUi mui = Script<MainUi>();
        Tap("MainUi.OpenEarnCoinPanel");
        // A fresh save starts at 100 coins, as StartTests shows, so the 100-coin reward must read
        // 200 in all three coin labels and not 300 from a double credit.
        Tap("MainUi.ShowRewardedAdForCoins 100");
        foreach (Text coins in new[] { mui.MainTotalCoins, mui.UpgradeTotalCoins, mui.LuckyDrawTotalCoins }) Assert.Equal("200", coins.text);
        Assert.True(Shown(mui.RewardedByAdOrNotPanel));
        Assert.Equal("coins 100 rewarded", mui.RewardedByAdOrNotText.text);
        Assert.False(Shown(mui.MainEarnCoins));
        Assert.False(Shown(mui.EarnCoinsPanel));
        // The result panel is expected to hide within about three seconds, and 3.1 leaves a small
        // margin.
        Run(3.1f);
        Assert.False(Shown(mui.RewardedByAdOrNotPanel));
        // From 200 coins, the 150-coin armor upgrade leaves 50, which is below the 150 main-weapon
        // price. The second tap therefore reaches the not-enough-coins panel, and that panel must
        // no longer offer another ad for coins.
        Tap("MainUi.UpgradeArmor");
        Tap("MainUi.UpgradeMainWeapon");
        Assert.False(Shown(mui.RewardedAdVideoBtn));
        Assert.Equal("play more or collect more\ncoins", mui.NotEnoughCoinsDesText.text);
    }

    [Fact]
    public void FailedOrSkippedVideoGivesNoCoins()
    {
        // Neither outcome may credit coins, so the total stays at 100 on both passes even though
        // the save carries over between them.
        foreach (ShowResult result in new[] { ShowResult.Failed, ShowResult.Skipped })
        {
            Advertisement.ResultForTest = result;
            Start();
            MainUi mui = Script<MainUi>();
            Tap("MainUi.ShowRewardedAdForCoins 100");
            Assert.Equal("100", mui.MainTotalCoins.text);
            Assert.Equal("video is not\navailable", mui.RewardedByAdOrNotText.text);
            Assert.True(Shown(mui.MainEarnCoins));
        }
    }

    [Fact]
    public void RewardedVideoForAKeyInTheMenu()
    {
        Start();
        MainUi mui = Script<MainUi>();
        Tap("MainUi.watchVideoForKey");
        Assert.Equal("6", mui.mainTotalKeys.text);
        Assert.True(Shown(mui.keyRewardedPanel));

        // This is set after Start, so the second tap in the same session fails, and the stored
        // total must stay at the 6 from the first reward.
        Advertisement.ResultForTest = ShowResult.Failed;
        Tap("MainUi.watchVideoForKey");
        Assert.Equal(6, PlayerPrefs.GetInt("TotalKeys"));
        Assert.True(Shown(mui.notRewardedForKeyPanel));
    }

    [Fact]
    public void RewardedVideoForAKeyInARound()
    {
        StartRound();
        PlayUi pui = Script<PlayUi>();
        // The tap is checked to close this panel, so the panel is shown first.
        pui.watchVideoPanel.SetActive(true);
        Tap("PlayUi.watchVideoForKeyinPlayUi");
        Assert.Equal(5, PlayerPrefs.GetInt("TotalKeys"));
        Assert.True(Shown(pui.keyrewardedPanel));
        Assert.False(Shown(pui.watchVideoPanel));
        Tap("PlayUi.keyrewardedpanelClosed");
        Assert.False(Shown(pui.keyrewardedPanel));
    }

    [Fact]
    public void LuckyDrawByAdSpinsOnlyForAWatchedAd()
    {
        Advertisement.ResultForTest = ShowResult.Failed;
        Start();
        MainUi mui = Script<MainUi>();
        Tap("MainUi.LuckyDrawDiceClick");
        Tap("MainUi.LukyDrawByAd");
        Assert.Equal("video is not\navailable", mui.RewardedByAdOrNotText.text);
        // The spin needs about four seconds of simulated time. After it, a failed ad must leave
        // every award slot hidden and the ad button still offered.
        Run(4);
        Assert.All(mui.LuckyDrawIsAwarded, a => Assert.False(Shown(a)));
        Assert.True(Shown(mui.LuckyDrawByAdBtn));

        Advertisement.ResultForTest = ShowResult.Finished;
        Tap("MainUi.LukyDrawByAd");
        Run(4);
        // Exactly one award slot is lit, and the by-ad button gives way to the by-coins one.
        Assert.Single(mui.LuckyDrawIsAwarded, Shown);
        Assert.False(Shown(mui.LuckyDrawByAdBtn));
        Assert.True(Shown(mui.LuckyDrawByCoinsBtn));
    }

    [Fact]
    public void ReviveByAdResumesTheRound()
    {
        PlayUi pui = GameOver(0);
        Tap("PlayUi.OnTimerAdClick");
        Assert.Equal("resuming . . .", pui.RewardedOrNotResultText.text);
        Assert.False(Shown(pui.GameOverPanel));
        // After the two-second resume, time runs at full speed, health is refilled to the slider
        // maximum, and the first car is back on the play panel.
        Run(2.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(pui.HealthSlider.maxValue, pui.HealthSlider.value);
        Assert.True(Shown(pui.Cars[0]));
        Assert.True(Shown(pui.PlayPanel));
        Assert.Equal("Yes", GameManager.RewardedForAd);
        // Six more seconds with no score tally shows that the revive did not also fall through to
        // the game-over result.
        Run(6);
        Assert.False(Shown(pui.ResultTotalScoreText.gameObject));
    }

    [Fact]
    public void FailedReviveAdGoesOnToTheTallyAndItsInterstitial()
    {
        PlayUi pui = GameOver(0);
        Advertisement.ResultForTest = ShowResult.Failed;
        Tap("PlayUi.OnTimerAdClick");
        Assert.Equal("video not available", pui.RewardedOrNotResultText.text);
        Run(2.1f);
        Assert.True(Shown(pui.GameOverPanelInner));
        Run(2);
        Assert.True(Shown(pui.GameOverHomeBtn));
        // Shown lists ads in the order they were played, so the last entry is the interstitial
        // that follows the failed revive.
        Assert.Equal("video", Advertisement.Shown[Advertisement.Shown.Count - 1]);
    }

    [Fact]
    public void DiamondPurchasesAreUnpaidUnlessTheStorePays()
    {
        Start();
        PurchaseManagerShop shop = Script<PurchaseManagerShop>();
        foreach (string pack in new[] { "20", "50", "200", "500", "1000", "5000" })
        {
            // This is cleared on each pass so that a message left by the previous pack cannot
            // satisfy the assertion.
            shop.failedText.text = "";
            Tap("PurchaseManagerShop.buy" + pack + "diamonds");
            Assert.Equal("Purchase failed, Try again.", shop.failedText.text);
        }
        // No unpaid pack may credit anything, so the total stays at the fresh 5.
        Assert.Equal(5, PlayerPrefs.GetInt("TotalDiamonds"));

        UnityPurchasing.PaysForTest = true;
        Tap("PurchaseManagerShop.buy20diamonds");
        // Worked: 5 + 20 = 25, and later 25 + 5000 = 5025.
        Assert.Equal(25, PlayerPrefs.GetInt("TotalDiamonds"));
        Assert.Equal("25", Script<MainUi>().diamondtext.text);
        Assert.Equal("Purchase Completed", shop.failedText.text);
        Tap("PurchaseManagerShop.buy5000diamonds");
        Assert.Equal(5025, PlayerPrefs.GetInt("TotalDiamonds"));
    }

    [Fact]
    public void DailyRewardCountsDownOnAFreshSave()
    {
        Start();
        DailyRewardHandler daily = Script<DailyRewardHandler>();
        Assert.True(Shown(daily.Day1));
        Assert.False(Shown(daily.CollectDailyRewardObj));
        Run(1.1f);
        // On a fresh save the next reward is a full day away, so a second into the countdown it
        // reads 23 : 59.
        Assert.StartsWith("time left 23 : 59 : ", daily.RewardInNext.text);
        Tap("DailyRewardHandler.OnDailyCoinsReward");
        Assert.True(Shown(daily.DailyRewardPanel));
        Assert.False(Shown(daily.MainPanel));
        Tap("DailyRewardHandler.BackToMain");
        Assert.True(Shown(daily.MainPanel));
        Assert.False(Shown(daily.DailyRewardPanel));

        // An hour after the last reward the next one still waits.
        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddHours(-1).ToString("s"));
        Start();
        daily = Script<DailyRewardHandler>();
        Run(1.1f);
        Assert.False(Shown(daily.CollectDailyRewardObj));
        // One hour gone leaves just under 23 hours, which shows as 22.
        Assert.StartsWith("time left 22 : ", daily.RewardInNext.text);
    }

    /// <summary>
    /// Puts the last reward two days back and the calendar on the given day, then launches, so the
    /// reward is due at once. The date is written in a slash-separated format, unlike the "s" form
    /// above, and the tests expect the handler to read both.
    /// </summary>
    static DailyRewardHandler StartOnDay(int day)
    {
        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-2).ToString("yyyy/MM/dd HH:mm:ss"));
        PlayerPrefs.SetInt("Day", day);
        Start();
        return Script<DailyRewardHandler>();
    }

    [Fact]
    public void DailyRewardIsCollectedAfterADay()
    {
        DailyRewardHandler daily = StartOnDay(1);
        Assert.True(Shown(daily.CollectDailyRewardObj));
        Assert.Equal("time left 00 : 00 : 00 ", daily.RewardInNext.text);
        Tap("DailyRewardHandler.CollectDailyReward");
        MainUi mui = Script<MainUi>();
        // Day 1 pays 200 coins: 100 + 200 = 300.
        foreach (Text coins in new[] { mui.MainTotalCoins, mui.UpgradeTotalCoins, mui.LuckyDrawTotalCoins }) Assert.Equal("300", coins.text);
        Assert.Equal("200 Coins Rewarded", daily.CoinsRewardedText.text);
        Assert.True(Shown(daily.CoinsRewardedPanel));
        Assert.True(Shown(daily.Day2));
        Assert.False(Shown(daily.Day1));
        Assert.False(Shown(daily.CollectDailyRewardObj));
        Run(2.1f);
        Assert.False(Shown(daily.CoinsRewardedPanel));
        Assert.StartsWith("time left 23 : 59 : ", daily.RewardInNext.text);
        // The saved day advances from 1 to 2, and the countdown restarts at a full day.
        Assert.Equal(2, PlayerPrefs.GetInt("Day"));
    }

    [Fact]
    public void DailyRewardDaysGiveKeysDiamondsAndTheLastDayRepeats()
    {
        StartOnDay(6);
        Tap("DailyRewardHandler.CollectDailyReward");
        Assert.Equal(7, PlayerPrefs.GetInt("TotalKeys"));
        Assert.Equal("7", Script<MainUi>().mainTotalKeys.text);

        // DeleteAll brings back the fresh totals of 5 keys and 5 diamonds, so day 7 pays 8 - 5 = 3
        // diamonds.
        PlayerPrefs.DeleteAll();
        StartOnDay(7);
        Tap("DailyRewardHandler.CollectDailyReward");
        Assert.Equal(8, PlayerPrefs.GetInt("TotalDiamonds"));

        PlayerPrefs.DeleteAll();
        StartOnDay(31);
        Tap("DailyRewardHandler.CollectDailyReward");
        // Day 31 stays 31 after collecting and pays 55 - 5 = 50 diamonds, so the last day repeats
        // instead of moving on.
        Assert.Equal(31, PlayerPrefs.GetInt("Day"));
        Assert.Equal(55, PlayerPrefs.GetInt("TotalDiamonds"));
    }

    [Fact]
    public void ReturnNotificationIsScheduledOnceAfterTenSeconds()
    {
        // Scheduled is static, so it is emptied first so that the Empty and Single checks count
        // only this test's entries.
        LocalNotification.Scheduled.Clear();
        Start();
        Run(9.5f);
        Assert.Empty(LocalNotification.Scheduled);
        Run(1);
        Assert.Single(LocalNotification.Scheduled);
        Assert.Contains("id 1", LocalNotification.Scheduled[0]);
        Assert.Equal("No", PlayerPrefs.GetString("IsMainTutorial"));

        // A second launch in the same process, run past ten seconds, must add no second entry.
        Start();
        Run(11);
        Assert.Single(LocalNotification.Scheduled);
    }
}
