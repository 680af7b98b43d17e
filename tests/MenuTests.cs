/*
 * Starts the main menu from a chosen save, presses its handlers through Program.Command with Tap,
 * and checks the save values, texts, fill bars and panels each leaves. A test needing a second
 * starting state wipes the save with PlayerPrefs.DeleteAll and starts the menu again. Both halves
 * then begin from the seeded defaults (100 coins, 5 keys, 5 diamonds) plus whatever is set before
 * the start.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Saves one value before the menu loads, so its start reads that in place of the seeded
    /// default.
    /// </summary>
    static void StartWith(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        Scenes.Start();
    }

    [Fact]
    public void PlaySpendsAKeyAndWithoutKeysAsksForOne()
    {
        Start();
        // Play takes one of the five starting keys and sets the current car to 1. The scene
        // switches to Play on the next frame.
        Tap("MainUi.OnPlayPressed");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));
        Assert.Equal(4, PlayerPrefs.GetInt("TotalKeys"));
        Engine.Frame();
        Assert.Equal("Play", Engine.ActiveScene);

        PlayerPrefs.DeleteAll();
        // With no keys, Play stays on the menu and offers keys. Declining that offer moves on to
        // the watch-video panel.
        StartWith("TotalKeys", 0);
        MainUi mui = Script<MainUi>();
        Tap("MainUi.OnPlayPressed");
        Engine.Frame();
        Assert.Equal("Main", Engine.ActiveScene);
        Assert.True(Shown(mui.keyBuysWhenPlayUnable));
        Tap("MainUi.keysNotBuy");
        Assert.False(Shown(mui.keyBuysWhenPlayUnable));
        Assert.True(Shown(mui.watchVideoPanel));
    }

    [Fact]
    public void ShopTurnsDiamondsIntoKeysOrCoinsWhileTheyLast()
    {
        Start();
        MainUi mui = Script<MainUi>();
        // The five starting diamonds become five more keys (5 to 10) and leave 0 diamonds. With no
        // diamonds left, a second key buy and a coin buy change nothing, and coins stay at 100.
        Tap("MainUi.buyFivekeysOnTenDiamonds");
        Assert.Equal("10", mui.mainTotalKeys.text);
        Assert.Equal("0", mui.diamondtext.text);
        Tap("MainUi.buyFivekeysOnTenDiamonds");
        Tap("MainUi.buyFiveCoinsForFiveDiamonds");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalKeys"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));

        PlayerPrefs.DeleteAll();
        Start();
        // On a fresh save the five diamonds go to coins instead: 100 + 500 = 600.
        Tap("MainUi.buyFiveCoinsForFiveDiamonds");
        Assert.Equal("600", Script<MainUi>().MainTotalCoins.text);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalDiamonds"));
    }

    [Fact]
    public void MainWeaponUpgradeNeedsItsPriceThenAdvancesTheLevel()
    {
        Start();
        MainUi mui = Script<MainUi>();
        // The starting 100 coins are not enough. The shortfall panel opens with the play-or-watch
        // text and the video button, and the level stays at its seeded 2.
        Tap("MainUi.UpgradeMainWeapon");
        Assert.True(Shown(mui.NotEnoughCoinsPanel));
        Assert.Equal("play more or watch video\nto get coins", mui.NotEnoughCoinsDesText.text);
        Assert.True(Shown(mui.RewardedAdVideoBtn));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentMainWeaponUpgrade"));

        PlayerPrefs.DeleteAll();
        StartWith("TotalCoins", 600);
        mui = Script<MainUi>();
        // With 600 coins the upgrade costs 150 (600 to 450), and the next price shown is 300. The
        // bar fills to 0.2 and the level marker moves from index 1 to index 2.
        Tap("MainUi.UpgradeMainWeapon");
        Assert.Equal(450, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("300", mui.MainWeaponUpgradeBtnText.text);
        Assert.Equal(0.2f, mui.MainWeaponLevelFillImage.fillAmount, 3);
        Assert.False(Shown(mui.MainWeaponUpgrade[1]));
        Assert.True(Shown(mui.MainWeaponUpgrade[2]));
    }

    [Fact]
    public void ArmourUpgradeRaisesMaxArmour()
    {
        StartWith("TotalCoins", 600);
        MainUi mui = Script<MainUi>();
        // From 600 coins armour goes to 11, with the same next price of 300 and fill of 0.2 as the
        // main weapon.
        Tap("MainUi.UpgradeArmor");
        Assert.Equal(11, PlayerPrefs.GetInt("PlayerMaxArmor"));
        Assert.Equal("300", mui.ArmorUpgradeBtnText.text);
        Assert.Equal(0.2f, mui.ArmorLevelFillImage.fillAmount, 3);
    }

    [Fact]
    public void SideWeaponsAndTopGunCostFiveThousandAndShowTheirGuns()
    {
        PlayerPrefs.SetInt("CurrentCar", 1);
        // 15000 coins pay for exactly three 5000 upgrades: side weapon, side weapon 8 and the top
        // gun, leaving 0. Side weapon 8 shows the pistols at index 7. The fourth buy then fails
        // and its flag stays No.
        StartWith("TotalCoins", 15000);
        MainUi mui = Script<MainUi>();
        Tap("MainUi.UpgradeSideWeapon");
        Tap("MainUi.UpgradeSideWeapon8");
        Tap("MainUi.UpgradeTopGun");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("Yes", PlayerPrefs.GetString("IsSideWeaponUpgraded"));
        Assert.Equal("Yes", PlayerPrefs.GetString("IsSideWeaponUpgraded8"));
        Assert.Equal("Yes", PlayerPrefs.GetString("IsTopGunUpgraded"));
        Assert.Equal(1f, mui.SideWeaponLevelFillImage8.fillAmount);
        Assert.Equal(1f, mui.TopGunLevelFillImage.fillAmount);
        Assert.True(Shown(mui.SidePistolsObj[7]));
        Assert.True(Shown(mui.TopMachineGunObj[0]));
        Tap("MainUi.UpgradeSideWeapon2");
        Assert.True(Shown(mui.NotEnoughCoinsPanel));
        Assert.Equal("No", PlayerPrefs.GetString("IsSideWeaponUpgraded2"));
    }

    [Fact]
    public void PaintsAreBoughtOnceThenSelectedForFree()
    {
        Start();
        MainUi mui = Script<MainUi>();
        // Paint2 costs more than the starting 100, so the current paint stays Paint1.
        Tap("MainUi.UpgradeOrSelectPaint Paint2");
        Assert.True(Shown(mui.NotEnoughCoinsPanel));
        Assert.Equal("Paint1", PlayerPrefs.GetString("CurrentPaint"));

        PlayerPrefs.DeleteAll();
        StartWith("TotalCoins", 300);
        mui = Script<MainUi>();
        Image tick1 = mui.Paint1.transform.Find("Tick").GetComponent<Image>();
        Image tick2 = mui.Paint2.transform.Find("Tick").GetComponent<Image>();
        Assert.True(tick1.enabled);
        // From 300 coins Paint2 costs 150 and moves the tick to it. Going back to Paint1 and then
        // to Paint2 again costs nothing more.
        Tap("MainUi.UpgradeOrSelectPaint Paint2");
        Assert.Equal(150, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("Paint2", PlayerPrefs.GetString("CurrentPaint"));
        Assert.False(tick1.enabled);
        Assert.True(tick2.enabled);
        Tap("MainUi.UpgradeOrSelectPaint Paint1");
        Tap("MainUi.UpgradeOrSelectPaint Paint2");
        Assert.Equal(150, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("Paint2", PlayerPrefs.GetString("CurrentPaint"));
    }

    [Fact]
    public void PickupUpgradesStepTheLevelAndDoubleCoinsIsBoughtOnce()
    {
        // 5800 coins cover the four pickup upgrades at 800 together, leaving exactly 5000 for
        // double coins. After one upgrade each saved level reads 3, the boost text shows Level 2,
        // the next 2x price is 400 and the magnet bar fills to 0.2.
        StartWith("TotalCoins", 5800);
        MainUi mui = Script<MainUi>();
        Tap("MainUi.UpgradeBoostPickup");
        Tap("MainUi.UpgradeMagnetPickup");
        Tap("MainUi.UpgradeDoubleBulletsPickup");
        Tap("MainUi.UpgradeTwoXPickup");
        Assert.Equal(5000, PlayerPrefs.GetInt("TotalCoins"));
        foreach (string pickup in new[] { "Boost", "Magnet", "DoubleBullets", "TwoX" })
            Assert.Equal(3, PlayerPrefs.GetInt("Current" + pickup + "PickupUpgrade"));
        Assert.Equal("Level 2", mui.BoostPickupUpgradeLevelText.text);
        Assert.Equal("400", mui.TwoXPickupUpgradeBtnText.text);
        Assert.Equal(0.2f, mui.MagnetPickupLevelFillImage.fillAmount, 3);
        // Double coins takes the remaining 5000 and is then owned: its button hides and its second
        // fill image shows. At 0 coins the next boost upgrade fails and leaves the level at 3.
        Tap("MainUi.UpgradeDoubleCoinsPickup");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        Assert.False(Shown(mui.DoubleCoinsPickupUpgradeBtn));
        Assert.True(Shown(mui.DoubleCoinsFillSecondImage));
        Tap("MainUi.UpgradeBoostPickup");
        Assert.True(Shown(mui.NotEnoughCoinsPanel));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentBoostPickupUpgrade"));
    }

    [Fact]
    public void CarsAreBrowsedAndBoughtWithDiamonds()
    {
        Start();
        MainUi mui = Script<MainUi>();
        // Stepping up once shows the second car and its price of 400. With 5 diamonds buying it
        // fails, and Play still starts with car 1.
        Tap("MainUi.CarUpDown 1");
        Assert.True(Shown(mui.Cars[1]));
        Assert.False(Shown(mui.Cars[0]));
        Assert.Equal("400", mui.CarCoinTextObj.GetComponent<Text>().text);
        Assert.True(Shown(mui.UpCarButton));
        Assert.True(Shown(mui.DownCarButton));
        Tap("MainUi.PurchaseOrSelectCar");
        Assert.Equal("No", PlayerPrefs.GetString("CarNumber2Selected"));
        Assert.Equal(5, PlayerPrefs.GetInt("TotalDiamonds"));
        // Play with an unbought car on screen starts with the owned one.
        Tap("MainUi.OnPlayPressed");
        Assert.Equal("No", PlayerPrefs.GetString("CarNumber2Selected"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));

        PlayerPrefs.DeleteAll();
        // 405 diamonds buy the second car for 400, leaving 5, and select it with the select button
        // locked. Stepping back to the first car offers Select again.
        StartWith("TotalDiamonds", 405);
        mui = Script<MainUi>();
        Tap("MainUi.CarUpDown 1");
        Tap("MainUi.PurchaseOrSelectCar");
        Assert.Equal(5, PlayerPrefs.GetInt("TotalDiamonds"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentCar"));
        Assert.Equal("Selected", mui.CarSelectTextObj.GetComponent<Text>().text);
        Assert.False(mui.CarSelectButton.interactable);
        Tap("MainUi.CarUpDown -1");
        Assert.Equal("Select", mui.CarSelectTextObj.GetComponent<Text>().text);
        Assert.True(Shown(mui.CarSelectTextObj));

        // A saved car past the first shows its own side weapon, and both step together.
        PlayerPrefs.SetString("CarNumber5Selected", "Yes");
        // With car 5 saved as owned and current, its side weapon is at index 4. One step down
        // shows car index 3 and side weapon index 3.
        StartWith("CurrentCar", 5);
        mui = Script<MainUi>();
        Assert.True(Shown(mui.SideWeapons[4]));
        Tap("MainUi.CarUpDown -1");
        Assert.True(Shown(mui.Cars[3]));
        Assert.True(Shown(mui.SideWeapons[3]));
        Assert.False(Shown(mui.SideWeapons[4]));
    }

    [Fact]
    public void DronesAreBoughtWithCoinsAndOnlyOwnedOnesUpgrade()
    {
        StartWith("TotalCoins", 2000);
        MainUi mui = Script<MainUi>();
        // Upgrading takes nothing while the browsed drone is not owned. Back on the first drone,
        // buying it costs 1000 of the 2000 and selects drone 1. Its first upgrade then costs 500
        // and fills 0.2.
        Tap("MainUi.DroneUpDown 1");
        Tap("MainUi.upgradeDrone1");
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoins"));
        Tap("MainUi.DroneUpDown -1");
        Tap("MainUi.PurchaseOrSelectDrone");
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentDrone"));
        Assert.Equal("Selected", mui.DroneUpgradeBtnSelectTextObj.GetComponent<Text>().text);
        Tap("MainUi.upgradeDrone1");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(0.2f, mui.d1.fillAmount, 3);

        // A full bar takes no more coins, also after the menu is loaded again.
        PlayerPrefs.SetFloat("FirstFill", 1);
        // FirstFill is saved as 1 before the menu reloads. The drone 1 upgrade then leaves the 500
        // coins untouched.
        Start();
        Tap("MainUi.upgradeDrone1");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void LuckyDrawByCoinsGrantsOnePrizeAndThenHidesItsButton()
    {
        // From 250 coins the draw costs 200, and PrizeCoins strips any coin prize, so 50 must
        // remain. The continue button appears between 3 and 3.6 s, with exactly one prize marked.
        // The coin button then gives way to the ad and dice buttons.
        StartWith("TotalCoins", 250);
        MainUi mui = Script<MainUi>();
        Tap("MainUi.LuckyDrawDiceClick");
        Assert.True(Shown(mui.LuckyDrawPanel));
        Tap("MainUi.LuckyDrawByCoins");
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins") - PrizeCoins());
        Run(3);
        Assert.False(Shown(mui.LuckyDrawTapToContinueBtn));
        Run(0.6f);
        Assert.True(Shown(mui.LuckyDrawTapToContinueBtn));
        Assert.Single(mui.LuckyDrawIsAwarded, Shown);
        Assert.False(Shown(mui.LuckyDrawByCoinsBtn));
        Assert.True(Shown(mui.LuckyDrawByAdBtn));
        Assert.True(Shown(mui.DiceBtn));

        PlayerPrefs.DeleteAll();
        Start();
        mui = Script<MainUi>();
        // With 100 coins the draw is refused with the collect-more text, and coins stay at 100.
        Tap("MainUi.LuckyDrawByCoins");
        Assert.True(Shown(mui.NotEnoughCoinsPanel));
        Assert.Equal("play more or collect more\ncoins", mui.NotEnoughCoinsDesText.text);
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));

        // The side-weapon prize (a roll over 0.96) on a fresh save, where CurrentCar is 0.
        PlayerPrefs.DeleteAll();
        StartWith("TotalCoins", 250);
        mui = Script<MainUi>();
        // Reseeding right before the tap makes the draw's roll come from seed 79, whatever the
        // menu's start took from the generator. The test expects that roll to give the side-weapon
        // prize, marker index 5.
        UnityEngine.Random.InitState(79);
        Tap("MainUi.LuckyDrawByCoins");
        Run(3.6f);
        Assert.Equal("Yes", PlayerPrefs.GetString("IsSideWeaponUpgraded"));
        Assert.True(Shown(mui.SidePistolsObj[0]));
        Assert.True(Shown(mui.LuckyDrawIsAwarded[5]));
        Assert.True(Shown(mui.LuckyDrawTapToContinueBtn));
    }

    /// <summary>The coins a draw may have granted: 125, 150 or 200, else none.</summary>
    static int PrizeCoins()
    {
        // Undoes the 50 left after a 200 draw. From 250 coins a 150 prize leaves 200, and 200 − 50
        // = 150 matches and is returned. With no coin prize the total is 50, and 0 is returned.
        int coins = PlayerPrefs.GetInt("TotalCoins") - 50;
        return coins == 125 || coins == 150 || coins == 200 ? coins : 0;
    }

    [Fact]
    public void SettingsSlidersAreSavedAndShownOnTheNextStart()
    {
        Start();
        Tap("MainUi.OnSettingsPressed");
        Assert.True(Shown(Script<MainUi>().SettingsPanel));
        // Each slide command returns an empty string when it took the value. The values survive a
        // restart: the sliders and the Music mixer level read them back on the next start.
        Assert.Equal("", Program.Command("slide SFXSlider -10"));
        Assert.Equal("", Program.Command("slide MusicSlider -30"));
        Assert.Equal("", Program.Command("slide PlayerControlSensitivitySlider 3"));
        Tap("MainUi.DoneSettings");
        Assert.True(Shown(Script<MainUi>().MainPanel));
        Assert.False(Shown(Script<MainUi>().SettingsPanel));

        Start();
        MainUi mui = Script<MainUi>();
        Assert.Equal(-10f, mui.SFXSlider.value);
        Assert.Equal(-30f, mui.MusicSlider.value);
        Assert.Equal(3f, mui.PlayerControlSensitivitySlider.value);
        Assert.True(mui.audiomixer.GetFloat("Music", out float music) && music == -30f);
    }

    [Fact]
    public void PanelsOpenAndCloseWithTheirHandlers()
    {
        Start();
        MainUi mui = Script<MainUi>();
        (string open, string close, GameObject panel)[] pairs =
        {
            ("onShopClick", "shopClose", mui.shopPanel),
            ("openBuyKeysPanel", "closeBuyKeyPanel", mui.buyKeysPanel),
            ("openBuyCoinsPanel", "closeBuycoinsPanel", mui.buyCoinsPanel),
            ("OnUpgradeCarPressed", "DoneUpgrade", mui.UpgradeCarPanel),
            ("OnPaintClick", "BackFromSubMenu SubMenuPaint", mui.SubMenuPaint),
            ("OnWeaponClick", "BackFromSubMenu SubMenuMainWeapon", mui.SubMenuMainWeaponUpgrade),
            ("OnArmorClick", "BackFromSubMenu SubMenuArmor", mui.SubMenuArmorUpgrade),
            ("OnSideWeaponClick", "BackFromSubMenu SubMenuSideWeapon", mui.SubSideWeaponUpgrade),
            ("OnTopGunClick", "BackFromSubMenu SubMenuTopGun", mui.SubTopGunUpgrade),
            ("OpenEarnCoinPanel", "DoneEarnCoinsPanel", mui.EarnCoinsPanel),
            ("ShowPickupsDecriptionPanel Boost", "ClosePickupsDecriptionPanel Boost", mui.BoostDecriptionPanel),
            ("ShowPickupsDecriptionPanel DoubleCoins", "ClosePickupsDecriptionPanel DoubleCoins", mui.DoubleCoinsDecriptionPanel),
            ("LuckyDrawDiceClick", "LuckyDrawClose", mui.LuckyDrawPanel),
        };
        // Each handler pair must open its panel and close it again. The handler name is the
        // assertion message, so a failure names it.
        foreach ((string open, string close, GameObject panel) in pairs)
        {
            Tap("MainUi." + open);
            Assert.True(Shown(panel), open);
            Tap("MainUi." + close);
            Assert.False(Shown(panel), close);
        }
        // After the pairs the upgrades view is still shown. The pickup tab swaps its container in
        // over the car one and disables its own button.
        Assert.True(Shown(mui.Upgrades));
        Tap("MainUi.OnUpgradePickupClick");
        Assert.True(Shown(mui.UpgradePickupsContainer));
        Assert.False(Shown(mui.UpgradeCarContainer));
        Assert.False(mui.UpgradePickupsBtn.interactable);
    }

    [Fact]
    public void UpgradePopUpShowsOnceAfterALevelUp()
    {
        // ShowUpgradePanel is a static flag set before the start. The pop-up shows on that start
        // and, once closed, not on the next one.
        GameManager.ShowUpgradePanel = "True";
        Start();
        Assert.True(Shown(Script<MainUi>().UpgradePopUpPanel));
        Tap("MainUi.DoneUpgradePopUpPanel");
        Assert.False(Shown(Script<MainUi>().UpgradePopUpPanel));
        Start();
        Assert.False(Shown(Script<MainUi>().UpgradePopUpPanel));
    }

    [Fact]
    public void RateUsWritesTheStoreAddress()
    {
        Start();
        // The link is checked through the line written to the console, so the output is captured.
        // Restoring Console.Out in finally keeps later writes on the real console even if the tap
        // fails.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Tap("MainUi.RateUs"); }
        finally { Console.SetOut(console); }
        Assert.StartsWith("OpenURL: https://", output.ToString());
    }
}
