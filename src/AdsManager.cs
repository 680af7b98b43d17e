/*
 * Wraps Unity Ads in a lazily made singleton that survives scene loads. A rewarded show either
 * reports its result when the ad ends or, when the placement is not ready, reports a failure at
 * once. HandleShowResult reads the static GameManager.AdRequestFor string, which must be set
 * before the show, and sends the outcome to the MainUi or PlayUi found in the loaded scene.
 * Interstitials report nothing. Menu branches use only MainUi and round branches only PlayUi, so
 * the request string must match the scene that is loaded.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the ads. A rewarded result goes where GameManager.AdRequestFor says: coins, a key or the
/// lucky draw in the menu, a key or the revive in a round.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private static AdsManager instance;

    public string GameId;
    public bool TestMode = true;
    public string RewardedPlacement = "rewardedVideo";
    public string InterstitialPlacement = "video";

    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Same lazy singleton as GameManager: its Awake runs inside AddComponent.
                instance = new GameObject("AdsManager")
                    .AddComponent<AdsManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance)
        {
            // An extra AdsManager destroys its own object at once, so only the first one
            // initializes Ads.
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Advertisement.Initialize(GameId, TestMode);
        }
    }

    public void ShowRewardedVideoAd()
    {
        if (Advertisement.IsReady(RewardedPlacement))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(RewardedPlacement, options);
        }
        else
        {
            // A placement that is not ready counts as a failure, so the caller's not-rewarded path
            // runs inside this same call.
            HandleShowResult(ShowResult.Failed);
        }
    }

    public void ShowUnityRewardedAd()
    {
        ShowRewardedVideoAd();
    }

    public void ShowInterstitial()
    {
        if (Advertisement.IsReady(InterstitialPlacement))
        {
            Advertisement.Show(InterstitialPlacement);
        }
    }

    /// <summary>
    /// Only an ad watched to the end rewards; a skipped or failed one counts as not rewarded.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        bool rewarded = result == ShowResult.Finished;
        MainUi mui = (MainUi)FindObjectOfType(typeof(MainUi));
        PlayUi pui = (PlayUi)FindObjectOfType(typeof(PlayUi));

        // A request string that matches no branch is ignored. The in-play key branch does nothing
        // when no reward is given.
        if (GameManager.AdRequestFor.Equals("Coins"))
        {
            if (rewarded)
            {
                GameManager.RewardedForAdMain = "Yes";
                mui.StartCoroutine(mui.CoinsRewardedByAdOrNot("Rewarded"));
            }
            else
            {
                mui.StartCoroutine(mui.CoinsRewardedByAdOrNot("NotRewarded"));
            }
        }
        else if (GameManager.AdRequestFor.Equals(GameManager.AdRequestForKey))
        {
            if (rewarded)
            {
                // A missing TotalKeys entry reads as 0, so the first key reward stores 1.
                PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 1);
                mui.keysUpdate();
                mui.keyRewarded();
            }
            else
            {
                mui.NotRewardedForKey();
            }
        }
        else if (GameManager.AdRequestFor.Equals("LuckyDraw"))
        {
            if (rewarded)
            {
                GameManager.IsLuckyDrawAd = true;
                mui.StartCoroutine("ProcessLuckyDraw");
            }
            else
            {
                mui.StartCoroutine("LuckyDrawAdNotAvailable");
            }
        }
        else if (GameManager.AdRequestFor.Equals(GameManager.AdRequestForKeyInPlay))
        {
            if (rewarded)
            {
                PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 1);
                pui.keyrewardedPanel.SetActive(true);
                pui.close();
            }
        }
        else if (GameManager.AdRequestFor.Equals("Resume"))
        {
            if (rewarded)
            {
                GameManager.RewardedForAd = "Yes";
                pui.AdRewardedOrNotCo("Rewarded");
            }
            else
            {
                GameManager.NotRewardedFor = "Ad";
                pui.AdRewardedOrNotCo("NotRewarded");
            }
        }
    }
}
