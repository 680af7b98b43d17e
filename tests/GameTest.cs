using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test as the example does, from a fresh save, and fails the test when a
/// script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        // A new process starts the game's session flags from their initial values.
        GameManager.BoostIsOn = false;
        GameManager.IsLuckyDrawCoins = false;
        GameManager.IsLuckyDrawAd = false;
        GameManager.RewardedForAd = "No";
        GameManager.NotRewardedFor = null;
        GameManager.RewardedForAdMain = "No";
        GameManager.RewardedForCoin = "No";
        GameManager.AdRequestFor = "Coins";
        GameManager.ShowUpgradePanel = "False";
        Advertisement.ResultForTest = ShowResult.Finished;
        Advertisement.Shown.Clear();
        UnityPurchasing.PaysForTest = false;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Exceptions);
    }

    protected static void Start() { Scenes.Start(); }

    /// <summary>Starts the game and presses Play; the round is loaded.</summary>
    protected static void StartRound()
    {
        Scenes.Start();
        Tap("MainUi.OnPlayPressed");
        Engine.Frame();
    }

    protected static void Tap(string command) { Assert.Equal("", Program.Command(command)); }
    protected static void Run(float seconds) { Engine.Run(seconds); }

    protected static T Script<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>The active object of that name, or null.</summary>
    protected static GameObject Obj(string name)
    {
        foreach (GameObject go in Engine.Objects) if (go.activeInHierarchy && go.name == name) return go;
        return null;
    }

    protected static bool Shown(GameObject go) { return go.activeInHierarchy; }
}
