using System;
using System.Linq;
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

    /// <summary>Starts the game and presses Play; the round is loaded and has run its first frame.</summary>
    protected static void StartRound()
    {
        Scenes.Start();
        Tap("MainUi.OnPlayPressed");
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>A round after the first one: no story, traffic at once.</summary>
    protected static PlayUi Round()
    {
        PlayerPrefs.SetString("IsPlayTutorial", "No");
        StartRound();
        return Script<PlayUi>();
    }

    /// <summary>The lane vehicles on the road.</summary>
    protected static GameObject[] Vehicles()
    {
        return Engine.Objects.Where(go => go.activeInHierarchy && go.GetComponent<EnemyVehicle>() != null).ToArray();
    }

    /// <summary>A round after the first that ends at game over, with that many coins picked up.</summary>
    protected static PlayUi GameOver(int coins)
    {
        PlayUi pui = Round();
        for (int i = 0; i < coins; i++) { DriveInto("NCoinP"); Run(0.05f); }
        Run(2);
        pui.UpdateHealth(100);
        Run(1.1f);
        Assert.True(Shown(pui.GameOverTimer));
        Assert.Equal(0, Time.timeScale);
        return pui;
    }

    /// <summary>How many active objects have that name.</summary>
    protected static int Count(string name)
    {
        int n = 0;
        foreach (GameObject go in Engine.Objects) if (go.activeInHierarchy && go.name == name) n++;
        return n;
    }

    /// <summary>A private field of a script, read as the engine's inspector would.</summary>
    protected static T Field<T>(object script, string name)
    {
        return (T)script.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(script);
    }

    protected static GameObject Car() { return GameObject.FindGameObjectWithTag("Player"); }

    /// <summary>Drops a prefab where the car is, as driving into it.</summary>
    protected static GameObject DriveInto(string prefab)
    {
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), Car().transform.position, Quaternion.identity);
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    protected static void RunUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
        Assert.True(condition());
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
