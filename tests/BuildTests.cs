/*
 * Checks the game manager's first start. A saved value survives, missing keys get their starting
 * values and the first instance becomes GameManager.Instance. A second manager is removed, and a
 * wiped save starts at 100 coins.
 */
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
    [Fact]
    public void GameManagerSeedsFirstLaunchAndKeepsSavedValuesAndStaysSingle()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("TotalCoins", 777);
        GameManager first = new GameObject("first").AddComponent<GameManager>();

        Assert.Equal(777, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(5, PlayerPrefs.GetInt("TotalKeys"));
        Assert.Equal(5, PlayerPrefs.GetInt("TotalDiamonds"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentMainWeaponUpgrade"));
        Assert.Equal(600, PlayerPrefs.GetInt("MainWeapon5UpgradeAmount"));
        Assert.Equal(600, PlayerPrefs.GetInt("Car3UpgradedAmount"));
        Assert.Same(first, GameManager.Instance);

        GameObject second = new GameObject("second");
        second.AddComponent<GameManager>();
        // The destroyed game object compares equal to null, so the duplicate manager removed its
        // whole object, not just itself.
        Assert.True(second == null);
        Assert.Same(first, GameManager.Instance);

        PlayerPrefs.DeleteAll();
        Engine.Reset();
        new GameObject("fresh").AddComponent<GameManager>();
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
    }
}
