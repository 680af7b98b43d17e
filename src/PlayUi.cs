/*
 * Runs the play scene's on-screen game flow and stores its results in PlayerPrefs. Awake picks a
 * road from the saved level and turns on the chosen drone and car. Start restores volume, armor
 * and level progress, and Update adds distance whenever StopCountingDistance is false. A four-step
 * intro dialogue types out each line, and every button stops the current typing coroutine by name
 * and starts the next; Go then starts enemy spawning. Damage goes through UpdateHealth to
 * OnGameOver, which offers a continue for an ad or 100 coins or else runs Calculations to tally
 * the score, save coins and maybe raise the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Audio;

public class PlayUi : MonoBehaviour
{
    public GameObject leantE;
    public GameObject watchVideoPanel;
    public GameObject keyrewardedPanel;
    public AudioSource CoinUpSfx;
    public Animator CoinsUpAnimator;
    public AudioMixer audiomixer;
    public Slider SFXSlider, MusicSlider;
    public Slider PlayerControlSensitivitySlider;
    public GameObject PlayTutorialPanel, PlayPanel, PausePanel, GameOverPanel, PlayerMovementSliderObj;
    public GameObject IncomingDanger, PlayCoinImageObj, Damage, GameOverHomeBtn, GameOverRestartBtn;
    public GameObject HoldYourFingerOnScreen, Great, SwipeLeftRight, GetReady;
    public Text DistanceCoverText;
    public Text PlayCoinsText, CurrentLevelText, IncomingDangerEnemyLevelText;
    public Text ResultDistanceCoverText, ResultKillScoreText, ResultCoinsText, ResultTotalScoreText, ResultHighScoreText, ResultLevelCompleteBonusText;
    public Slider HealthSlider;
    public Slider LevelSlider;
    public GameObject GameOverAdpanel, GameOverPanelInner, LevelCompleted, GameOverAdBtn, GameOverCoinBtn, RewardedOrNotPanel, GameOverTimer;
    public Text RewardedOrNotResultText;
    public GameObject Tank1;
    public GameObject Tank2;
    public GameObject Heli;
    public GameObject Van;
    /// <summary>
    /// Start replaces CoinsToAdAmount with the coin upgrade level minus one. Health is only set on
    /// resume; the health the game reads comes from HealthSlider.value.
    /// </summary>
    int Health = 100, CoinsToAdAmount = 1;
    [HideInInspector]
    public bool TwoXIsOn;
    /// <summary>
    /// The convo and OnGameOver set this to freeze the distance counter; Go and ResumeGame clear
    /// it.
    /// </summary>
    public      bool StopCountingDistance;
    float DistanceCover;
    int   PlayCoins, KillScore, TotalScore;
    public GameObject PlayerObj, CountdownSfxObj;
    public MissileShooting missileshooting;
    public GameObject[] Drones;
    public GameObject[] Cars;
    MainUi mui;
    Timer timerscript;
    /// <summary>
    /// directResultShow sets st to make Calculations wait zero seconds per step instead of pausing.
    /// Calculations clears it at the end, so the next tally animates again.
    /// </summary>
    bool st;
    public GameObject convoPanel;
    public GameObject enemy;
    public GameObject player;
    public Text T1;
    public Text T2;
    public Text T3;
    public Text T4;
    /// <summary>
    /// Holds the full text of the dialogue line being typed, copied from the Text before the Text
    /// is cleared.
    /// </summary>
    string story;
    AudioSource audio;
    public GameObject fB;
    public GameObject sB;
    public GameObject tb;
    public GameObject goButton;
    Convo c;

    void Awake()
    {
        GameManager.BoostIsOn = false;
        // Level modulo 3 picks the road: remainder 0 gives road 1, 2 gives road 2, 1 gives road 3.
        // For example, level 4 leaves remainder 1, so road 3.
        if (PlayerPrefs.GetInt("Level") % 3 == 0)
        {
            GameManager.CurrentRoad = 1;
        }
        else if (PlayerPrefs.GetInt("Level") % 3 == 2)
        {
            GameManager.CurrentRoad = 2;
        }
        else if (PlayerPrefs.GetInt("Level") % 3 == 1)
        {
            GameManager.CurrentRoad = 3;
        }
        // CurrentDrone and CurrentCar are 1-based indices into the arrays; a stored 0 enables
        // nothing.
        if (PlayerPrefs.GetInt("CurrentDrone")!=0)
        {
            Drones[PlayerPrefs.GetInt("CurrentDrone") - 1].SetActive(true);
        }
        if (PlayerPrefs.GetInt("CurrentCar")!=0)
        {
            Cars[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
        }
        // The dialogue opens on the enemy portrait with only the first line, and all continue
        // buttons stay hidden until typing starts.
        player.SetActive(false);
        T2.gameObject.SetActive(false);
        T3.gameObject.SetActive(false);
        T4.gameObject.SetActive(false);
        fB.SetActive(false);
        sB.SetActive(false);
        tb.SetActive(false);
        goButton.SetActive(false);
        enemy.SetActive(true);
        T1.gameObject.SetActive(true);
        // The designer's text is kept in story and the label is emptied so OnFirstPlayConvo can
        // type it out.
        story = T1.text;
        T1.text = string.Empty;
    }

    void Start()
    {
        timerscript = FindObjectOfType(typeof(Timer)) as Timer;
        mui = FindObjectOfType(typeof(MainUi)) as MainUi;
        c = FindObjectOfType(typeof(Convo)) as Convo;
        // A stored upgrade of 3 gives 2 coins per pickup in UpdatePlayCoins.
        CoinsToAdAmount = PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") - 1;
        // On the first run each volume is set to 0 and saved, so later reads and AdRewardedOrNotCo
        // always find a value.
        if (PlayerPrefs.HasKey("Sfx"))
        {
            audiomixer.SetFloat("Sfx", PlayerPrefs.GetFloat("Sfx"));
            SFXSlider.value = PlayerPrefs.GetFloat("Sfx");
        }
        else {
            audiomixer.SetFloat("Sfx", 0);
            PlayerPrefs.SetFloat("Sfx", 0);
            SFXSlider.value = PlayerPrefs.GetFloat("Sfx");
        }
        if (PlayerPrefs.HasKey("Music"))
        {
            audiomixer.SetFloat("Music", PlayerPrefs.GetFloat("Music"));
            MusicSlider.value = PlayerPrefs.GetFloat("Music");
        }
        else {
            audiomixer.SetFloat("Music", 0);
            PlayerPrefs.SetFloat("Music", 0);
            MusicSlider.value = PlayerPrefs.GetFloat("Music");
        }
        // Time.timeScale carries over between scenes, and pause or game over may have left it at
        // 0.
        Time.timeScale = 1;
        PlayCoinsText.text = PlayCoins.ToString();
        HealthSlider.value = PlayerPrefs.GetInt("PlayerMaxArmor");
        HealthSlider.maxValue = PlayerPrefs.GetInt("PlayerMaxArmor");
        LevelSlider.minValue = 0;
        // Points needed for the level: level 1 needs 1000, levels 2 to 4 need level × 2000 (level
        // 3 needs 6000), and later levels need level × 2500 (level 5 needs 12500).
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            LevelSlider.maxValue = PlayerPrefs.GetInt("Level") * 1000;
        }
        else if (PlayerPrefs.GetInt("Level") == 2
            || PlayerPrefs.GetInt("Level") == 3
            || PlayerPrefs.GetInt("Level") == 4)
        {
            LevelSlider.maxValue = PlayerPrefs.GetInt("Level") * 2000;
        }
        else
        {
            LevelSlider.maxValue = PlayerPrefs.GetInt("Level") * 2500;
        }
        // The bar resumes from progress saved by earlier runs of the same level.
        LevelSlider.value = PlayerPrefs.GetInt("CurrentLevelScore");
        CurrentLevelText.text = PlayerPrefs.GetInt("Level").ToString();
        ResultDistanceCoverText.text = "0" + " m";
        ResultKillScoreText.text = 0.ToString();
        ResultTotalScoreText.text = 0.ToString();
        ResultCoinsText.text = 0.ToString();
        ResultHighScoreText.text = PlayerPrefs.GetInt("HighScore").ToString();
        PlayerControlSensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity");
    }
    /// <summary>
    /// Waits one second, freezes distance, opens the dialogue and types story into T1 at one
    /// character per 0.01 s of scaled time. fButton can stop it by name only if it was started with
    /// the string overload of StartCoroutine.
    /// </summary>
    public IEnumerator OnFirstPlayConvo()
    {
        yield return new WaitForSeconds(1f);
        StopCountingDistance = true;
        PlayPanel.SetActive(true);
        convoPanel.SetActive(true);
        foreach (char c in story)
        {

            T1.text += c;
            // The continue button shows once the first character is drawn. Pressing it early
            // stops this typing and starts the next line.
            fB.SetActive(true);
            yield return new WaitForSeconds(0.01f);
        }
    }
    /// <summary>
    /// Ends the first line's typing and moves on; sButton and tButton repeat this pattern for the
    /// next lines.
    /// </summary>
    public void fButton() {
        StopCoroutine("OnFirstPlayConvo");
        StartCoroutine("secondConvo");
    }
    /// <summary>
    /// Switches to the player portrait and types T2; sB appears with the first character.
    /// </summary>
    public IEnumerator secondConvo()
    {
        fB.SetActive(false);
        enemy.SetActive(false);
        T1.gameObject.SetActive(false);
        player.SetActive(true);
        T2.gameObject.SetActive(true);
        story = T2.text;
        T2.text = string.Empty;
        foreach (char c in story)
        {
            T2.text += c;
            sB.SetActive(true);
            yield return new WaitForSeconds(0.01f);
        }
    }
    public void sButton()
    {
        StopCoroutine("secondConvo");
        StartCoroutine("thirdConvo");
    }
    /// <summary>
    /// Switches back to the enemy portrait and types T3, showing tb once typing begins.
    /// </summary>
    public IEnumerator thirdConvo()
    {
        sB.SetActive(false);
        player.SetActive(false);
        T2.gameObject.SetActive(false);
        enemy.SetActive(true);
        T3.gameObject.SetActive(true);
        story = T3.text;
        T3.text = string.Empty;
        foreach (char c in story)
        {
            T3.text += c;
            tb.SetActive(true);
            yield return new WaitForSeconds(0.01f);
        }
    }
    public void tButton()
    {
        StopCoroutine("thirdConvo");
        StartCoroutine("fourthConvo");
    }
    /// <summary>
    /// Last line: player portrait and T4, with goButton as the only way forward.
    /// </summary>
    IEnumerator fourthConvo()
    {
        tb.SetActive(false);
        enemy.SetActive(false);
        T3.gameObject.SetActive(false);
        player.SetActive(true);
        T4.gameObject.SetActive(true);
        story = T4.text;
        T4.text = string.Empty;
        foreach (char c in story)
        {
            T4.text += c;
            goButton.SetActive(true);
            yield return new WaitForSeconds(0.01f);
        }
    }
    /// <summary>
    /// Saves the tutorial flag as No, starts the pooling spawn coroutine by name, hides the
    /// dialogue and restarts distance counting.
    /// </summary>
    public void Go() {
        PlayerPrefs.SetString("IsPlayTutorial", "No");
        EnemyVehiclePooling.instance.StartCoroutine("startinsvehicle");
        convoPanel.SetActive(false);
        StopCountingDistance = false;
    }
    /// <summary>
    /// Only stores the value; Start reads it back into the slider in the next scene.
    /// </summary>
    public void PlayerControlSensitivity(float sensitivity)
    {
        PlayerPrefs.SetFloat("Sensitivity", sensitivity);
    }
    /// <summary>
    /// Opens the app's listing through Application.OpenURL and records an analytics event.
    /// </summary>
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.gunship.helicopter.shooter");
        Analytics.CustomEvent("RateUs:GamePlay", null);
    }
    /// <summary>
    /// Sfx and Music apply the slider value to the exposed mixer parameter at once and save it, so
    /// Start and AdRewardedOrNotCo can restore it.
    /// </summary>
    public void Sfx(float SfxValue)
    {
        audiomixer.SetFloat("Sfx", SfxValue);
        PlayerPrefs.SetFloat("Sfx", SfxValue);
    }
    public void Music(float MusicValue)
    {
        audiomixer.SetFloat("Music", MusicValue);
        PlayerPrefs.SetFloat("Music", MusicValue);
    }
    public float RunTimeDistanceCover() {
        return DistanceCover;
    }

    void Update()
    {
        if (!StopCountingDistance)
        {
            // 50 units per second of scaled time, so pause and game over (timeScale 0) freeze it.
            // After 3 s the value is 150, and the "00" format pads small values, so 7.4 shows
            // "07".
            DistanceCover += Time.deltaTime * 50;
            DistanceCoverText.text = DistanceCover.ToString("00");
        }
    }

    /// <summary>
    /// The pop animation and sound only play while the coin counter is visible, and a sound already
    /// playing isn't restarted. The count grows either way.
    /// </summary>
    public void UpdatePlayCoins()
    {
        if (CoinsUpAnimator.gameObject.activeInHierarchy)
        {
            CoinsUpAnimator.SetTrigger("Cup");
            if (!CoinUpSfx.isPlaying)
            {
                CoinUpSfx.Play();
            }
        }
        PlayCoins += CoinsToAdAmount;
        PlayCoinsText.text = PlayCoins.ToString();
    }
    /// <summary>
    /// While TwoXIsOn, UpdateKillScore doubles points. The wait is the upgrade level plus 2 seconds
    /// for levels 2 to 11; for example, upgrade 4 gives wait 3 and 6 s. Any other value gives 13 s.
    /// If two runs overlap, the first to finish clears the flag.
    /// </summary>
    public IEnumerator TwoXCo()
    {
        TwoXIsOn = true;
        int wait = PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") - 1;
        if (wait == 1)
        {
            yield return new WaitForSeconds(4f);
        }
        else if (wait == 2)
        {
            yield return new WaitForSeconds(5f);
        }
        else if (wait == 3)
        {
            yield return new WaitForSeconds(6f);
        }
        else if (wait == 4)
        {
            yield return new WaitForSeconds(7f);
        }
        else if (wait == 5)
        {
            yield return new WaitForSeconds(8f);
        }
        else if (wait == 6)
        {
            yield return new WaitForSeconds(9f);
        }
        else if (wait == 7)
        {
            yield return new WaitForSeconds(10f);
        }
        else if (wait == 8)
        {
            yield return new WaitForSeconds(11f);
        }
        else if (wait == 9)
        {
            yield return new WaitForSeconds(12f);
        }
        else if (wait == 10)
        {
            yield return new WaitForSeconds(13f);
        }
        else
        {
            yield return new WaitForSeconds(13f);
        }
        TwoXIsOn = false;

    }
    /// <summary>
    /// With TwoXIsOn, a kill worth 25 adds 50.
    /// </summary>
    public void UpdateKillScore(int score)
    {
        if (!TwoXIsOn)
        {
            KillScore += score;
        }
        else
        {
            score = score + score;
            KillScore += score;
        }
    }

    /// <summary>
    /// A positive argument is damage and a negative one heals, because it is subtracted. Healing is
    /// capped: with max 100, value 90 and argument -20, the result would be 110, so the bar is set
    /// to 100. The damage overlay shows on every call, heals included.
    /// </summary>
    public void UpdateHealth(int decreaseorIncreasehealth)
    {
        Damage.SetActive(true);
        if (HealthSlider.maxValue < HealthSlider.value - decreaseorIncreasehealth)
        {
            HealthSlider.value = HealthSlider.maxValue;
        }
        else
        {
            HealthSlider.value = HealthSlider.value - decreaseorIncreasehealth;
        }
        if (HealthSlider.value <= 0)
        {
            HealthSlider.value = 0;
            // Invoke runs on scaled time, so the time scale must be 1 for OnGameOver to fire one
            // second later.
            Time.timeScale = 1;
            PlayerObj.GetComponent<PlayerManager>().OnGameOverPlayer();
            Invoke("OnGameOver", 1);
        }
    }
    /// <summary>
    /// Returns the health the slider shows, which damage lowers.
    /// </summary>
    public int GetHealth() {
        return (int)HealthSlider.value;
    }

    /// <summary>
    /// With timeScale 0, Update's distance and every scaled wait stop until OnResume sets it back
    /// to 1.
    /// </summary>
    public void OnPause()
    {
        PlayPanel.SetActive(false);
        PausePanel.SetActive(true);
        Time.timeScale = 0;
        Analytics.CustomEvent("OnPausey", null);
    }
    public void OnResume()
    {
        PlayPanel.SetActive(true);
        PausePanel.SetActive(false);
        Time.timeScale = 1;
        Analytics.CustomEvent("OnResume", null);
    }

    public void Home()
    {
        Analytics.CustomEvent("Home", null);
        GameManager.Instance.StopBgMusic();
        SceneManager.LoadScene("Main");
    }
    public void turnOff()
    {
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(false);
    }

    /// <summary>
    /// Each restart costs one key. LoadScene finishes at the end of the frame, so the decrement
    /// below still runs. With no keys the watch-video panel opens instead.
    /// </summary>
    public void Restart()
    {
        if (PlayerPrefs.GetInt("TotalKeys") > 0)
        {
            SceneManager.LoadScene("Play");
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") - 1);
        }
        else
        {
            watchVideoPanel.SetActive(true);
        }
        Analytics.CustomEvent("Restart", null);
    }
    public void close()
    {
        watchVideoPanel.SetActive(false);
    }
    public void watchVideoForKeyinPlayUi()
    {
        // The request is marked "key" before the video is shown, so the ads side can tell which
        // reward to give.
        GameManager.AdRequestFor = "key";
        AdsManager.Instance.ShowRewardedVideoAd();
        Analytics.CustomEvent("watchVideoForKeyinPlayUi", null);
    }

    /// <summary>
    /// Each continue button shows only while its GameManager flag reads No. If both read Yes the
    /// tally starts at once; otherwise the offer panel opens.
    /// </summary>
    public void OnGameOver()
    {
        StopCountingDistance = true;
        Time.timeScale = 0;
        PlayPanel.SetActive(false);
        GameOverPanel.SetActive(true);
        if (GameManager.RewardedForAd.Equals("No"))
        {
            GameOverAdBtn.SetActive(true);
        }
        if (GameManager.RewardedForCoin.Equals("No"))
        {
            GameOverCoinBtn.SetActive(true);
        }
        if (GameManager.RewardedForAd.Equals("Yes") && GameManager.RewardedForCoin.Equals("Yes"))
        {
            StartCoroutine("Calculations");
        }
        else
        {
            GameOverAdpanel.SetActive(true);
        }
        Analytics.CustomEvent("OnGameOver", null);
    }
    /// <summary>
    /// Goes straight to the tally; Calculations hides the offer panel itself.
    /// </summary>
    public void OnAdTimeOver()
    {
        StartCoroutine("Calculations");
    }
    public void OnTimerAdClick()
    {
        GameOverTimer.SetActive(false);
        GameManager.AdRequestFor = "Resume";
        AdsManager.Instance.ShowUnityRewardedAd();
        // Both mixer groups drop to -50 while the ad plays; AdRewardedOrNotCo restores the saved
        // levels.
        audiomixer.SetFloat("Sfx", -50);
        audiomixer.SetFloat("Music", -50);
        Analytics.CustomEvent("OnTimerAdClick", null);
    }
    public void OnCoinsClick()
    {
        // Costs 100 coins: 250 becomes 150 and the game resumes, while 99 shows the
        // not-enough-coins message.
        if (PlayerPrefs.GetInt("TotalCoins") >= 100)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 100);
            GameManager.RewardedForCoin = "Yes";
            AdRewardedOrNotCo("Rewarded");
        }
        else
        {
            GameManager.NotRewardedFor = "Coins";
            AdRewardedOrNotCo("NotRewarded");
        }
        Analytics.CustomEvent("OnCoinsClick", null);
    }

    IEnumerator Calculations()
    {
        GameOverPanel.SetActive(true);
        GameOverAdpanel.SetActive(false);
        GameOverPanelInner.SetActive(true);
        int ResultDistanceCover = (int)DistanceCover;
        int i = 0;
        while (i <= ResultDistanceCover)
        {
            i += 150;
            ResultDistanceCoverText.text = i.ToString() + " m";
            ResultTotalScoreText.text = (TotalScore + i).ToString();
            if (LevelSlider.value < LevelSlider.maxValue)
            {
                LevelSlider.value += i;
            }
            if (!st)
            {
                yield return new WaitForSecondsRealtime(0.00000001f);
            }
            else
            {
                yield return new WaitForSecondsRealtime(0f);
            }
        }
        // TotalScore is rebuilt from distance here; kills and coins are added to it afterwards.
        TotalScore = ResultDistanceCover;
        ResultTotalScoreText.text = TotalScore.ToString();
        ResultDistanceCoverText.text = ResultDistanceCover + " m";
        if (LevelSlider.value <= LevelSlider.maxValue)
        {
            // Replaces the animated bar value with exact progress: saved score plus this run's
            // distance.
            LevelSlider.value = PlayerPrefs.GetInt("CurrentLevelScore") + ResultDistanceCover;
        }
        if (!st)
        {
            yield return new WaitForSecondsRealtime(0.1f);
        }
        else
        {
            yield return new WaitForSecondsRealtime(0f);
        }
        i = 0;
        while (i <= KillScore)
        {
            i += 50;
            ResultKillScoreText.text = i.ToString();
            ResultTotalScoreText.text = (TotalScore + i).ToString();
            if (LevelSlider.value < LevelSlider.maxValue)
            {
                LevelSlider.value += i;
            }
            if (!st)
            {
                yield return new WaitForSecondsRealtime(0.00000001f);
            }
            else
            {
                yield return new WaitForSecondsRealtime(0f);
            }
        }
        TotalScore += KillScore;
        ResultTotalScoreText.text = TotalScore.ToString();
        ResultKillScoreText.text = KillScore.ToString();
        if (LevelSlider.value < LevelSlider.maxValue)
        {
            LevelSlider.value = PlayerPrefs.GetInt("CurrentLevelScore") + ResultDistanceCover + KillScore;
        }
        if (!st)
        {
            yield return new WaitForSecondsRealtime(0.1f);
        }
        else
        {
            yield return new WaitForSecondsRealtime(0f);
        }
        i = 0;
        while (i <= PlayCoins)
        {
            i += 10;
            ResultCoinsText.text = i.ToString();
            ResultTotalScoreText.text = (TotalScore + i).ToString();
            if (LevelSlider.value < LevelSlider.maxValue)
            {
                LevelSlider.value += i;
            }
            if (!st)
            {
                yield return new WaitForSecondsRealtime(0.00000001f);
            }
            else
            {
                yield return new WaitForSecondsRealtime(0f);
            }
        }
        TotalScore += PlayCoins;
        ResultTotalScoreText.text = TotalScore.ToString();
        ResultCoinsText.text = PlayCoins.ToString();
        if (LevelSlider.value <= LevelSlider.maxValue)
        {
            LevelSlider.value = PlayerPrefs.GetInt("CurrentLevelScore") + ResultDistanceCover + KillScore + PlayCoins;
        }
        // A new high score is saved, shown, and highlighted by enabling its parent Animator.
        if (TotalScore > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", TotalScore);
            ResultHighScoreText.text = TotalScore.ToString();
            ResultHighScoreText.GetComponentInParent<Animator>().enabled = true;
        }
        // Progress is saved before the level check below, so a run that reaches the goal counts
        // toward this level.
        PlayerPrefs.SetInt("CurrentLevelScore", PlayerPrefs.GetInt("CurrentLevelScore") + ResultDistanceCover + KillScore + PlayCoins);
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + PlayCoins);
        // Reaching the goal adds level × 10 coins (30 at level 3), plus 2 diamonds and 5 keys. It
        // also raises the level, resets progress to 0 and flags the upgrade panel.
        if (PlayerPrefs.GetInt("CurrentLevelScore") >= LevelSlider.maxValue)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + (PlayerPrefs.GetInt("Level") * 10));
            ResultLevelCompleteBonusText.text = ("+" + (PlayerPrefs.GetInt("Level") * 10).ToString());
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            PlayerPrefs.SetInt("CurrentLevelScore", 0);
            LevelCompleted.SetActive(true);
            Time.timeScale = 1;
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") + 2);
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 5);
            GameManager.ShowUpgradePanel = "True";

        }
        if (PlayerPrefs.GetString("IsBigEnemyDestroyed").Equals("Yes"))
        {
            PlayerPrefs.SetString("IsEnemyActive", "No");

        }
        GameOverHomeBtn.SetActive(true);
        GameOverRestartBtn.SetActive(true);
        AdsManager.Instance.ShowInterstitial();
        // Resets the skip flag so the next tally animates.
        st = false;
    }
    /// <summary>
    /// Receives the result of a continue, whether from an ad or from OnCoinsClick. Both known
    /// results hide the offer panels and show a message for 2 real seconds; any other string only
    /// runs the shared tail. The tail hides both continue buttons, shows the timer again and
    /// restores the volumes that OnTimerAdClick muted.
    /// </summary>
    public void AdRewardedOrNotCo(string result)
    {
        GameOverTimer.SetActive(false);
        if (result.Equals("Rewarded"))
        {
            GameOverAdpanel.SetActive(false);
            GameOverPanel.SetActive(false);
            RewardedOrNotResultText.text = "resuming . . .";
            RewardedOrNotPanel.SetActive(true);
            StartCoroutine("ResumeGame");
        }
        else if (result.Equals("NotRewarded"))
        {
            GameOverAdpanel.SetActive(false);
            GameOverPanel.SetActive(false);
            if (GameManager.NotRewardedFor.Equals("Ad"))
            {
                RewardedOrNotResultText.text = "video not available";
            }
            else if (GameManager.NotRewardedFor.Equals("Coins"))
            {
                RewardedOrNotResultText.text = "not enough coins";
            }
            RewardedOrNotPanel.SetActive(true);
            StartCoroutine("NotRewarded");
        }
        else {

        }
        GameOverAdBtn.SetActive(false);
        GameOverCoinBtn.SetActive(false);
        GameOverTimer.SetActive(true);
        audiomixer.SetFloat("Sfx", PlayerPrefs.GetFloat("Sfx"));
        SFXSlider.value = PlayerPrefs.GetFloat("Sfx");
        audiomixer.SetFloat("Music", PlayerPrefs.GetFloat("Music"));
        MusicSlider.value = PlayerPrefs.GetFloat("Music");
    }
    /// <summary>
    /// After 2 real seconds, refills health to 100 and turns the car back on with its collider off
    /// and NoCollision shown. OnPlayerCollision turns collisions back on 5 scaled seconds later,
    /// which works because timeScale returns to 1 here.
    /// </summary>
    IEnumerator ResumeGame()
    {
        yield return new WaitForSecondsRealtime(2f);
        PlayerMovementSliderObj.SetActive(true);
        HealthSlider.value = 100;
        Health = 100;
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].GetComponent<BoxCollider2D>().enabled = false;
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].GetComponent<PlayerManager>().NoCollision.SetActive(true);
        RewardedOrNotPanel.SetActive(false);
        PlayerObj.GetComponent<AudioSource>().Play();
        StopCountingDistance = false;
        Time.timeScale = 1;
        PlayPanel.SetActive(true);
        Invoke("OnPlayerCollision", 5);
        Instantiate(CountdownSfxObj);
        GameManager.BoostIsOn = false;
    }
    void OnPlayerCollision() {
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].GetComponent<BoxCollider2D>().enabled = true;
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].GetComponent<PlayerManager>().NoCollision.SetActive(false);
    }
    /// <summary>
    /// Shows the failure message for 2 real seconds, then runs the tally.
    /// </summary>
    IEnumerator NotRewarded()
    {
        yield return new WaitForSecondsRealtime(2f);
        RewardedOrNotPanel.SetActive(false);
        StartCoroutine("Calculations");
    }

    /// <summary>
    /// Makes the running or next tally finish its steps one frame apiece.
    /// </summary>
    public void directResultShow()
    {
        st = true;
    }
    public void keyrewardedpanelClosed()
    {
        keyrewardedPanel.SetActive(false);
    }
}
