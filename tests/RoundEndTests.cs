/*
 * Plays rounds to their later stages and past their end, checking missile warnings, moving
 * enemies, boss arrival, the game-over countdown and score tally, revives, level-ups, restart and
 * home navigation, pause settings and the between-level conversation. Each test seeds PlayerPrefs
 * first and then starts a round, because the round takes its upgrades, level and totals from those
 * prefs. Time then advances through Run or RunUntil, input goes through Tap with handler names,
 * and live objects are found by their clone names. The helpers SteerTo, MovingEnemy and StoryDone
 * are shared by several tests.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundEndTests : GameTest
{
    /// <summary>
    /// Slides by the gap between the target and the car's current x, added to the slider's current
    /// value, so the car ends on the target. For example, with the car and the slider both at 0, a
    /// target of -2.8 gives a slide value of -2.8 - 0 + 0 = -2.8.
    /// </summary>
    static void SteerTo(float x)
    {
        Tap("PlayerSliderMovement.OnDown");
        // InvariantCulture writes the number with a '.' decimal point on any machine locale, so
        // the slide command reads the same value everywhere.
        Tap("slide PlayerMovementSliderObj " + (x - Car().transform.position.x + Script<PlayerSliderMovement>().GetComponent<Slider>().value).ToString(CultureInfo.InvariantCulture));
        // Releasing and pressing again leaves the input held at the end. RoundTests shows that a
        // press keeps the time scale at 1 and the main gun firing, while a release drops the time
        // scale to 0.4.
        Tap("PlayerSliderMovement.OnUp");
        Tap("PlayerSliderMovement.OnDown");
    }

    [Fact]
    public void MissileWarningFollowsTheCarThenAMissileFallsThere()
    {
        PlayUi pui = Round();
        // The warning must not exist at 7.9 s and must exist at 8.1 s, which pins its appearance
        // to about the eight-second mark of the round.
        Run(7.9f);
        Assert.Equal(0, Count("MissileWarning(Clone)"));
        Run(0.2f);
        GameObject warning = Obj("MissileWarning(Clone)");
        Assert.Equal(0, warning.transform.position.x);
        Assert.Equal(7, warning.transform.position.y);
        SteerTo(-2.8f);
        Run(0.2f);
        // The third argument is the decimal precision, so the warning only has to match the
        // steered x to three places.
        Assert.Equal(-2.8f, warning.transform.position.x, 3);
        Run(0.5f);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the
        // warning was destroyed within 0.7 s of appearing.
        Assert.True(warning == null);
        Assert.Equal(-2.8f, Obj("MissileLine(Clone)").transform.position.x, 3);
        Assert.Equal(-2.8f, Obj("Missile(Clone)").transform.position.x, 3);
        // The car starts at full health, and a single missile hit is expected to take the health
        // slider from its full value of 10 straight to 0.
        RunUntil(() => pui.HealthSlider.value < 10, 2);
        Assert.Equal(0, pui.HealthSlider.value);
    }

    [Fact]
    public void NoMissileWhileBoosting()
    {
        PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", 10);
        Round();
        Run(7);
        // The boost is picked up at 7 s, just before the missile warning would come at about 8 s.
        // By 9 s neither a warning nor a missile may exist.
        DriveInto("BoostP");
        Run(2);
        Assert.Equal(0, Count("MissileWarning(Clone)"));
        Assert.Null(Obj("Missile(Clone)"));
    }

    static GameObject MovingEnemy()
    {
        // Only an active enemy with its collider still enabled counts, so a wrecked enemy whose
        // collider is switched off already makes this return null.
        return Engine.Objects.FirstOrDefault(go => go.activeInHierarchy && go.GetComponent<PatternEnemyVehicle>() != null && go.GetComponent<PolygonCollider2D>().enabled);
    }

    [Fact]
    public void MovingEnemyComesAfterTenSecondsFiresAndIsReplacedWhenKilled()
    {
        PlayerPrefs.SetInt("PlayerMaxArmor", 100);
        PlayUi pui = StoryDone();
        // StoryDone has already run 1.1 s, so the enemy must appear between 9.8 and 10.2 s of
        // round time.
        Run(8.7f);
        Assert.Null(MovingEnemy());
        Run(0.4f);
        GameObject enemy = MovingEnemy();
        Assert.StartsWith("MovingEnemy", enemy.name);
        Assert.Equal(15, enemy.transform.position.y);
        Run(3);
        Assert.Contains(Engine.Objects, go => go.name == "EnemyFire(Clone)" && go.transform.position.x == enemy.transform.position.x);
        SteerTo(enemy.transform.position.x);
        RunUntil(() => MovingEnemy() == null, 10);
        Assert.True(Field<int>(pui, "KillScore") >= 20);
        // Once the enemy is killed, its repeating shoot call must be cancelled.
        Assert.False(enemy.GetComponent<PatternEnemyVehicle>().IsInvoking("shoot"));
        // A replacement must not come within 9 s of the kill, but must come within the following
        // 1.5 s.
        Run(9);
        Assert.Null(MovingEnemy());
        RunUntil(() => MovingEnemy() != null, 1.5f);
    }

    /// <summary>The first round, after the story: traffic without missiles.</summary>
    static PlayUi StoryDone()
    {
        StartRound();
        // RoundTests finds the story panel shown at 1.05 s, so Go is tapped just after the panel
        // appears.
        Run(1.1f);
        Tap("PlayUi.Go");
        return Script<PlayUi>();
    }

    [Fact]
    public void BossLevelWarnsPastAThousandThenTheBossArrives()
    {
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("PlayerMaxArmor", 100);
        PlayUi pui = StoryDone();
        EnemyVehiclePooling evp = Script<EnemyVehiclePooling>();
        // Distance grows by about 50 m per second, so 1.1 s plus 19 s of play covers close to 1000
        // m. By then the big enemy is flagged, but the warning has not shown yet.
        Run(19);
        Assert.True(evp.IsBigEnemyActivated);
        Assert.False(Shown(pui.IncomingDanger));
        RunUntil(() => Shown(pui.IncomingDanger), 8);
        Assert.Equal("BOSS ", pui.IncomingDangerEnemyLevelText.text);
        Assert.True(Shown(pui.Tank1));
        Assert.False(Shown(pui.Van));
        Assert.True(pui.StopCountingDistance);
        Assert.False(pui.DistanceCoverText.enabled);
        Assert.False(Shown(pui.PlayCoinImageObj));
        // While the boss warning shows, the lanes hold exactly three vehicles, and 9.1 s later
        // fewer remain.
        int lanes = Vehicles().Length;
        Assert.Equal(3, lanes);
        Assert.False(Shown(evp.BigEnemyTank1));
        // The boss tank itself appears only about 3 s after the warning.
        Run(3.1f);
        Assert.True(Shown(evp.BigEnemyTank1));
        Run(6);
        Assert.True(Vehicles().Length < lanes);
    }

    [Fact]
    public void BoostHoldsTheBossBackAndLanesKeepRefilling()
    {
        PlayerPrefs.SetInt("Level", 6);
        PlayerPrefs.SetInt("PlayerMaxArmor", 100);
        PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", 10);
        PlayerPrefs.SetString("CurrentBigEnemy", "Van");
        PlayUi pui = StoryDone();
        Run(19.5f);
        // The boost taken at 19.5 s holds the boss warning back for at least 8 s, and all four
        // lanes stay filled meanwhile.
        DriveInto("BoostP");
        Run(8);
        Assert.False(Shown(pui.IncomingDanger));
        Assert.Equal(4, Vehicles().Length);
        RunUntil(() => Shown(pui.IncomingDanger), 10);
        Assert.True(Shown(pui.Van));
        Run(3.1f);
        Assert.True(Shown(Script<EnemyVehiclePooling>().BigEnemyVan));
    }

    [Fact]
    public void CountdownRunsOutIntoTheTallyWhichSavesTheRound()
    {
        PlayerPrefs.SetInt("HighScore", 50);
        // The argument is the number of coins the round ends with. Here 3 coins show up in the
        // tally and in TotalCoins.
        PlayUi pui = GameOver(3);
        Assert.True(Shown(pui.GameOverAdBtn));
        Assert.True(Shown(pui.GameOverCoinBtn));
        Assert.True(Shown(pui.GameOverTimer));
        float distance = pui.RunTimeDistanceCover();
        // Between 4.7 and 5.1 s the countdown runs out and the inner result panel opens. The home
        // button stays hidden while the tally counts up.
        Run(4.7f);
        Assert.False(Shown(pui.GameOverPanelInner));
        Run(0.4f);
        Assert.True(Shown(pui.GameOverPanelInner));
        Assert.False(Shown(pui.GameOverHomeBtn));
        Run(2);
        // The total is the whole metres plus 0 kill score plus 3 coins. For example, 612.4 m gives
        // "612 m" and a total of 615, which beats the seeded high score of 50 and replaces it.
        int total = (int)distance + 3;
        Assert.Equal((int)distance + " m", pui.ResultDistanceCoverText.text);
        Assert.Equal("0", pui.ResultKillScoreText.text);
        Assert.Equal("3", pui.ResultCoinsText.text);
        Assert.Equal(total.ToString(), pui.ResultTotalScoreText.text);
        Assert.Equal(total.ToString(), pui.ResultHighScoreText.text);
        Assert.Equal(total, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(total, PlayerPrefs.GetInt("CurrentLevelScore"));
        // 103 matches the 100 coins these tests start from plus the 3 collected; the level-up test
        // likewise reaches 110 with its +10 bonus.
        Assert.Equal(103, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Shown(pui.GameOverHomeBtn));
        Assert.True(Shown(pui.GameOverRestartBtn));
        Assert.False(Shown(pui.LevelCompleted));
    }

    [Fact]
    public void DirectResultShowSkipsTheCountingAndALowScoreKeepsTheHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 5000);
        PlayUi pui = GameOver(0);
        Run(5.1f);
        // Tapped right after the countdown ends, this skips the two-second count-up, and the
        // buttons show within 0.2 s.
        Tap("PlayUi.directResultShow");
        Run(0.2f);
        Assert.True(Shown(pui.GameOverHomeBtn));
        // The round's total falls short of 5000, so the saved high score and its text stay
        // unchanged.
        Assert.Equal(5000, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("5000", pui.ResultHighScoreText.text);
    }

    [Fact]
    public void ReviveForCoinsResumesUntouchableAndIsOfferedOnce()
    {
        PlayerPrefs.SetInt("TotalCoins", 150);
        PlayUi pui = GameOver(0);
        Tap("PlayUi.OnCoinsClick");
        // A revive costs 100 coins: 150 - 100 = 50.
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("resuming . . .", pui.RewardedOrNotResultText.text);
        Run(2.1f);
        Assert.Equal(1, Time.timeScale);
        GameObject car = pui.Cars[0];
        Assert.True(Shown(car));
        // The revived car comes back at full health, with its box collider off and the NoCollision
        // object shown, and the collider returns 5.1 s later.
        Assert.Equal(pui.HealthSlider.maxValue, pui.HealthSlider.value);
        Assert.False(car.GetComponent<BoxCollider2D>().enabled);
        Assert.True(Shown(car.GetComponent<PlayerManager>().NoCollision));
        Run(5.1f);
        Assert.True(car.GetComponent<BoxCollider2D>().enabled);

        // UpdateHealth subtracts damage, so 100 empties the health bar again. The second game-over
        // screen offers only the ad, which shows that the coin revive is given once per round.
        pui.UpdateHealth(100);
        Run(1.1f);
        Assert.True(Shown(pui.GameOverAdBtn));
        Assert.False(Shown(pui.GameOverCoinBtn));
    }

    [Fact]
    public void TooFewCoinsForARevive()
    {
        PlayerPrefs.SetInt("TotalCoins", 99);
        PlayUi pui = GameOver(0);
        Tap("PlayUi.OnCoinsClick");
        // With 99 coins, one short of the cost, nothing is deducted. After 2.1 s the result panel
        // is still shown and time stays frozen at 0.
        Assert.Equal("not enough coins", pui.RewardedOrNotResultText.text);
        Assert.Equal(99, PlayerPrefs.GetInt("TotalCoins"));
        Run(2.1f);
        Assert.True(Shown(pui.GameOverPanelInner));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ReachingTheLevelTargetLevelsUpAndRewards()
    {
        // Starting 990 points into the level, this round's score carries the level past its target
        // once the result is shown.
        PlayerPrefs.SetInt("CurrentLevelScore", 990);
        PlayUi pui = GameOver(0);
        Run(5.1f);
        Tap("PlayUi.directResultShow");
        Run(0.2f);
        Assert.True(Shown(pui.LevelCompleted));
        Assert.Equal("+10", pui.ResultLevelCompleteBonusText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // The level-up resets the level score to 0 and adds the +10 coin bonus, giving 100 + 10 =
        // 110, along with diamonds and keys.
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevelScore"));
        Assert.Equal(110, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(7, PlayerPrefs.GetInt("TotalDiamonds"));
        Assert.Equal(9, PlayerPrefs.GetInt("TotalKeys"));
        Tap("PlayUi.Home");
        Run(0.05f);
        // Going home after a level-up opens the upgrade pop-up, and the main screen shows the new
        // coin total.
        Assert.True(Shown(Script<MainUi>().UpgradePopUpPanel));
        Assert.Equal("110", Script<MainUi>().MainTotalCoins.text);
    }

    [Fact]
    public void HomeStopsTheMusicAndRestartSpendsAKey()
    {
        PlayUi pui = Round();
        // Restart spends a key and reloads the Play scene. The new PlayUi appears only after a
        // frame.
        Tap("PlayUi.Restart");
        Assert.Equal(3, PlayerPrefs.GetInt("TotalKeys"));
        Engine.Frame();
        Assert.NotSame(pui, Script<PlayUi>());
        Assert.Equal("Play", Engine.ActiveScene);
        Tap("PlayUi.Home");
        // The music stops as soon as Home is tapped, before the Main scene loads, which happens
        // within 0.05 s.
        Assert.False(GameManager.Instance.GetComponent<AudioSource>().isPlaying);
        Run(0.05f);
        Assert.Equal("Main", Engine.ActiveScene);
        Assert.Equal("3", Script<MainUi>().mainTotalKeys.text);

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("TotalKeys", 1);
        // With one key, Restart keeps the same scene and PlayUi and offers the watch-video panel
        // instead, which close hides.
        pui = Round();
        Tap("PlayUi.Restart");
        Engine.Frame();
        Assert.Same(pui, Script<PlayUi>());
        Assert.True(Shown(pui.watchVideoPanel));
        Tap("PlayUi.close");
        Assert.False(Shown(pui.watchVideoPanel));
    }

    [Fact]
    public void PauseFreezesTheRoundAndItsSettingsAreSaved()
    {
        PlayUi pui = Round();
        Tap("PlayUi.OnPause");
        Assert.False(Shown(pui.PlayPanel));
        Assert.True(Shown(pui.PausePanel));
        float distance = pui.RunTimeDistanceCover();
        // While paused, distance must not grow at all over 1 s.
        Run(1);
        Assert.Equal(distance, pui.RunTimeDistanceCover());
        Tap("slide SFXSlider -20");
        Tap("slide MusicSlider -40");
        Tap("slide PlayerControlSensitivitySlider 7");
        // Each slide is saved to PlayerPrefs at once, without a resume or a save step.
        Assert.Equal(-20f, PlayerPrefs.GetFloat("Sfx"));
        Assert.Equal(-40f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(7f, PlayerPrefs.GetFloat("Sensitivity"));
        Tap("PlayUi.OnResume");
        Assert.True(Shown(pui.PlayPanel));
        Assert.False(Shown(pui.PausePanel));
        Run(1);
        // After resuming, 1 s adds about 50 m, the same rate seen in RoundTests.
        Assert.InRange(pui.RunTimeDistanceCover() - distance, 49, 51);
    }

    [Fact]
    public void BetweenLevelStoryPlaysEachConversationInTurn()
    {
        Round();
        Convo convo = Script<Convo>();
        Tap("Convo.firstCall");
        Assert.True(Shown(convo.levelCompleteConvoPanel));
        Assert.Equal(1, PlayerPrefs.GetInt("CL"));
        Run(1);
        Assert.Equal("(dialogue line 0)", convo.dialogues[0].text);
        Assert.True(Shown(convo.B1));
        Tap("Convo.Button1");
        Run(1);
        Assert.False(Shown(convo.dialogues[0].gameObject));
        Assert.Equal("(dialogue line 1)", convo.dialogues[1].text);
        Assert.True(Shown(convo.goButton));
        Tap("Convo.GoButon");
        Assert.False(Shown(convo.levelCompleteConvoPanel));

        Tap("Convo.firstCall");
        Run(1);
        Assert.Equal(2, PlayerPrefs.GetInt("CL"));
        Assert.Equal("(dialogue line 2)", convo.dialogues[2].text);
        Assert.True(Shown(convo.B2));
        Tap("Convo.Button2");
        Run(1);
        Assert.Equal("(dialogue line 3)", convo.dialogues[3].text);
        Assert.True(Shown(convo.goButton));

        // Pressed while the line still types, the button stays hidden.
        Tap("Convo.GoButon");
        Tap("Convo.firstCall");
        Engine.Frame();
        Tap("Convo.Button3");
        Engine.Frame();
        Assert.False(Shown(convo.B3));
        Run(1);
        Assert.Equal("(dialogue line 5)", convo.dialogues[5].text);
    }
}
