/*
 * Runs a daily reward streak whose progress lives in PlayerPrefs: "Day" selects the step from 1 to
 * 31 and "PlayDate" holds the time the wait is measured from. Start seeds both keys, shows the
 * matching step object and either enables collecting at once or starts the Counting coroutine.
 * Counting redraws the countdown each second until 24 hours have passed, then enables collecting.
 * CollectDailyReward stamps a new PlayDate, grants coins, keys or diamonds for the current step,
 * advances Day and restarts Counting. Both paths share oldDate and StartCounting.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class DailyRewardHandler : MonoBehaviour
{

	/// <summary>
	/// One object per streak step; Start and CollectDailyReward show the one whose number equals
	/// the stored "Day" value.
	/// </summary>
	public GameObject Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day8,Day9,Day10,Day11,Day12,Day13,Day14,Day15, Day16, Day17, Day18, Day19, Day20, Day21, Day22, Day23, Day24, Day25, Day26, Day27, Day28, Day29, Day30, Day31;
	public GameObject MainPanel;
	public GameObject DailyRewardPanel;
	public GameObject CoinsRewardedPanel;
	public GameObject CollectDailyRewardObj;
	/// <summary>
	/// Shows the countdown while waiting, or all zeros once collecting is open.
	/// </summary>
	public Text RewardInNext;
	/// <summary>
	/// Message on the confirmation panel naming what the last collection granted, whether coins,
	/// keys or diamonds.
	/// </summary>
	public Text CoinsRewardedText;
	public Text MainTotalCoins;
	public Text LuckyDrawTotalCoins;
	public Text UpgradeTotalCoins;
	/// <summary>
	/// Parsed copy of the "PlayDate" key, the instant the 24-hour wait runs from; set in Start and
	/// again after each collection.
	/// </summary>
	DateTime oldDate;
	/// <summary>
	/// True while a reward is waiting to be collected; Counting leaves the text untouched while it
	/// is true, and CollectDailyReward sets it back to false.
	/// </summary>
	bool StartCounting;
	MainUi mui;


	// Use this for initialization
	void Start ()
	{

		// FindObjectOfType returns null when no MainUi is loaded, and CollectDailyReward
		// dereferences mui for every step, so a MainUi must be in the scene before collecting.
		mui = (MainUi)FindObjectOfType (typeof(MainUi));

		if (!PlayerPrefs.HasKey ("PlayDate"))
		{
			// Written in the sortable pattern, as CollectDailyReward does, which Convert.ToDateTime
			// reads back under any culture.
			PlayerPrefs.SetString ("PlayDate", System.DateTime.Now.ToString ("s"));
		}
		// A first launch starts the streak at step 1; because PlayDate was also just set to now,
		// the first reward only becomes collectable 24 hours later.
		if (!PlayerPrefs.HasKey ("Day")) {
			PlayerPrefs.SetInt ("Day", 1);
		}
		string oldDatestring = PlayerPrefs.GetString("PlayDate");
		// Convert.ToDateTime throws a FormatException when the stored text cannot be parsed as a
		// date, which would stop Start before any step object or button is set up.
		oldDate= Convert.ToDateTime (oldDatestring);
		Debug.Log ("LastDay: " + oldDate);
		Debug.Log ("CurrDay: " + System.DateTime.Now);

		// Only the object whose number equals Day is activated; the others keep whatever active
		// state they have in the scene, and a Day value outside 1 to 31 activates none.
		if (PlayerPrefs.GetInt ("Day") == 1) {
			Day1.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 2) {
			Day2.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 3) {
			Day3.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 4) {
			Day4.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 5) {
			Day5.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 6) {
			Day6.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 7) {
			Day7.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 8) {
			Day8.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 9) {
			Day9.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("Day") == 10) {
			Day10.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 11) {
			Day11.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 12) {
			Day12.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 13) {
			Day13.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 14) {
			Day14.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 15) {
			Day15.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 16) {
			Day16.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 17) {
			Day17.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 18) {
			Day18.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 19) {
			Day19.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 20) {
			Day20.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 21) {
			Day21.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 22) {
			Day22.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 23) {
			Day23.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 24) {
			Day24.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 25) {
			Day25.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 26) {
			Day26.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 27) {
			Day27.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 28) {
			Day28.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 29) {
			Day29.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 30) {
			Day30.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Day") == 31) {
			Day31.SetActive (true);
		} 


		// Elapsed time since the last collection, or since first launch if nothing has been
		// collected yet.
		TimeSpan difference = System.DateTime.Now.Subtract(oldDate);
		// TimeSpan.Days counts whole 24-hour periods, not calendar dates: with a reward collected
		// at 22:00, the difference at 09:00 the next day is 11 hours, so Days is 0 and the
		// countdown path is taken.
		if (difference.Days >= 1) {
			// The reward is ready now, so the button is shown and the countdown coroutine is not
			// started at all.
			CollectDailyRewardObj.SetActive (true);
			RewardInNext.text = "time left 00 : 00 : 00 ";
			StartCounting = true;
		}
		else {
			StartCounting = false;
			// Started by name, so renaming Counting breaks this call without a compile error.
			StartCoroutine ("Counting");
			CollectDailyRewardObj.SetActive (false);
		}
	}

	/// <summary>
	/// Ticks once a second and shows a countdown derived from the time since oldDate. It exits only
	/// when a whole day has passed and then enables collecting.
	/// </summary>
	IEnumerator Counting()
	{
		while (true) {
			// The wait comes first, so whatever RewardInNext showed before the coroutine started
			// stays for the first second.
			yield return new WaitForSeconds (1);
			// While a reward is waiting, the loop keeps ticking but neither redraws nor exits.
			if (!StartCounting) {
			TimeSpan difference = DateTime.Now.Subtract (oldDate);

				// Each part is its TimeSpan field subtracted from a fixed maximum, with no zero
				// padding: after 2 h 15 min 30 s it shows "time left 21 : 44 : 30".
				RewardInNext.text = "time left " + (23-difference.Hours) + " : " + (59-difference.Minutes) + " : " + (60-difference.Seconds);
				// Leaves the loop at the first tick on which a full 24 hours have passed, e.g. at
				// 24 h 0 min 1 s elapsed.
				if (difference.Days >= 1) {
					break;
				}
			}
		}

		// Puts the component in the same ready state that Start sets when a day has already
		// passed.
		CollectDailyRewardObj.SetActive (true);
		RewardInNext.text = "time left 00 : 00 : 00 ";
		StartCounting = true;
	}


/// <summary>
/// Button handler that hides the main panel and opens the reward panel; BackToMain reverses it.
/// </summary>
public void OnDailyCoinsReward()
{
		MainPanel.SetActive (false);
		DailyRewardPanel.SetActive (true);
}


	/// <summary>
	/// Grants the reward for the stored step; the new PlayDate is written before the step is
	/// checked, so a Day value outside 1 to 31 grants nothing yet still restarts the 24-hour wait.
	/// </summary>
	public void CollectDailyReward()
	{

			Debug.Log("New Reward!");
			// The sortable pattern, which Convert.ToDateTime parses below under any culture.
			string NewDate = System.DateTime.Now.ToString("s");
			PlayerPrefs.SetString("PlayDate", NewDate);
		// Each branch adds a fixed amount to TotalCoins, TotalKeys or TotalDiamonds (a missing key
		// reads as 0), refreshes the matching MainUi text and, for steps 1 to 30, stores Day + 1
		// and swaps the visible step object; at step 5, 300 stored coins become 1800 and Day
		// becomes 6.
		if (PlayerPrefs.GetInt ("Day") == 1) {
			// The total is saved before it is read back for display, so the text shows the new
			// sum.
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+200);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
				PlayerPrefs.SetInt ("Day", 2);
				Day1.SetActive (false);
				Day2.SetActive (true);
			CoinsRewardedText.text = "200 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 2) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+400);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
				PlayerPrefs.SetInt ("Day", 3);
				Day2.SetActive (false);
				Day3.SetActive (true);
			CoinsRewardedText.text = "400 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 3) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+600);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
				PlayerPrefs.SetInt ("Day", 4);
				Day3.SetActive (false);
				Day4.SetActive (true);
			CoinsRewardedText.text = "600 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 4) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+800);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
				PlayerPrefs.SetInt ("Day", 5);
				Day4.SetActive (false);
				Day5.SetActive (true);
			CoinsRewardedText.text = "800 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 5) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+1500);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
				PlayerPrefs.SetInt ("Day", 6);
				Day5.SetActive (false);
				Day6.SetActive (true);
			CoinsRewardedText.text = "1500 Coins Rewarded";
		}  else if (PlayerPrefs.GetInt ("Day") == 6) {
			PlayerPrefs.SetInt ("TotalKeys",PlayerPrefs.GetInt("TotalKeys")+2);
			// Key and diamond steps refresh mui.mainTotalKeys or mui.diamondtext instead of the
			// coin text.
			mui.mainTotalKeys.text = PlayerPrefs.GetInt ("TotalKeys").ToString ();
			PlayerPrefs.SetInt ("Day", 7);
			Day6.SetActive (false);
			Day7.SetActive (true);
			CoinsRewardedText.text = "2 Keys Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 7) {
			PlayerPrefs.SetInt ("TotalDiamonds",PlayerPrefs.GetInt("TotalDiamonds")+3);
			mui.diamondtext.text = PlayerPrefs.GetInt ("TotalDiamonds").ToString ();
			PlayerPrefs.SetInt ("Day", 8);
			Day7.SetActive (false);
			Day8.SetActive (true);
			CoinsRewardedText.text = "3 Diamonds Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 8) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+2000);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 9);
			Day8.SetActive (false);
			Day9.SetActive (true);
			CoinsRewardedText.text = "2000 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 9) {
			PlayerPrefs.SetInt ("TotalKeys",PlayerPrefs.GetInt("TotalKeys")+5);
			mui.mainTotalKeys.text = PlayerPrefs.GetInt ("TotalKeys").ToString ();
			PlayerPrefs.SetInt ("Day", 10);
			Day9.SetActive (false);
			Day10.SetActive (true);
			CoinsRewardedText.text = "5 Keys Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 10) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+2500);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 11);
			Day10.SetActive (false);
			Day11.SetActive (true);
			CoinsRewardedText.text = "2500 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 11) {
			PlayerPrefs.SetInt ("TotalDiamonds",PlayerPrefs.GetInt("TotalDiamonds")+7);
			mui.diamondtext.text = PlayerPrefs.GetInt ("TotalDiamonds").ToString ();
			PlayerPrefs.SetInt ("Day", 12);
			Day11.SetActive (false);
			Day12.SetActive (true);
			CoinsRewardedText.text = "7 Diamonds Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 12) {
			PlayerPrefs.SetInt ("TotalKeys",PlayerPrefs.GetInt("TotalKeys")+5);
			mui.mainTotalKeys.text = PlayerPrefs.GetInt ("TotalKeys").ToString ();
			PlayerPrefs.SetInt ("Day", 13);
			Day12.SetActive (false);
			Day13.SetActive (true);
			CoinsRewardedText.text = "5 keys Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 13) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+1000);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 14);
			Day13.SetActive (false);
			Day14.SetActive (true);
			CoinsRewardedText.text = "1000 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 14) {
			PlayerPrefs.SetInt ("TotalDiamonds",PlayerPrefs.GetInt("TotalDiamonds")+10);
			mui.diamondtext.text = PlayerPrefs.GetInt ("TotalDiamonds").ToString ();
			PlayerPrefs.SetInt ("Day", 15);
			Day14.SetActive (false);
			Day15.SetActive (true);
			CoinsRewardedText.text = "10 Diamonds Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 15) {
			PlayerPrefs.SetInt ("TotalKeys",PlayerPrefs.GetInt("TotalKeys")+10);
			mui.mainTotalKeys.text = PlayerPrefs.GetInt ("TotalKeys").ToString ();
			PlayerPrefs.SetInt ("Day", 16);
			Day15.SetActive (false);
			Day16.SetActive (true);
			CoinsRewardedText.text = "10 Keys Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 16) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+3000);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 17);
			Day16.SetActive (false);
			Day17.SetActive (true);
			CoinsRewardedText.text = "3000 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 17) {
			PlayerPrefs.SetInt ("TotalDiamonds",PlayerPrefs.GetInt("TotalDiamonds")+15);
			mui.diamondtext.text = PlayerPrefs.GetInt ("TotalDiamonds").ToString ();
			PlayerPrefs.SetInt ("Day", 18);
			Day17.SetActive (false);
			Day18.SetActive (true);
			CoinsRewardedText.text = "15 Diamonds Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 18) {
			PlayerPrefs.SetInt ("TotalKeys",PlayerPrefs.GetInt("TotalKeys")+15);
			mui.mainTotalKeys.text = PlayerPrefs.GetInt ("TotalKeys").ToString ();
			PlayerPrefs.SetInt ("Day", 19);
			Day18.SetActive (false);
			Day19.SetActive (true);
			CoinsRewardedText.text = "15 keys Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 19) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+3500);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 20);
			Day19.SetActive (false);
			Day20.SetActive (true);
			CoinsRewardedText.text = "3500 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 20) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+4000);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 21);
			Day20.SetActive (false);
			Day21.SetActive (true);
			CoinsRewardedText.text = "4000 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 21) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+4500);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 22);
			Day21.SetActive (false);
			Day22.SetActive (true);
			CoinsRewardedText.text = "4500 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 22) {
			PlayerPrefs.SetInt ("TotalKeys",PlayerPrefs.GetInt("TotalKeys")+20);
			mui.mainTotalKeys.text = PlayerPrefs.GetInt ("TotalKeys").ToString ();
			PlayerPrefs.SetInt ("Day", 23);
			Day22.SetActive (false);
			Day23.SetActive (true);
			CoinsRewardedText.text = "20 keys Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 23) {
			PlayerPrefs.SetInt ("TotalDiamonds",PlayerPrefs.GetInt("TotalDiamonds")+20);
			mui.diamondtext.text = PlayerPrefs.GetInt ("TotalDiamonds").ToString ();
			PlayerPrefs.SetInt ("Day", 24);
			Day23.SetActive (false);
			Day24.SetActive (true);
			CoinsRewardedText.text = "20 Diamonds Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 24) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+5000);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 25);
			Day24.SetActive (false);
			Day25.SetActive (true);
			CoinsRewardedText.text = "5000 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 25) {
			PlayerPrefs.SetInt ("TotalDiamonds",PlayerPrefs.GetInt("TotalDiamonds")+30);
			mui.diamondtext.text = PlayerPrefs.GetInt ("TotalDiamonds").ToString ();
			PlayerPrefs.SetInt ("Day", 26);
			Day25.SetActive (false);
			Day26.SetActive (true);
			CoinsRewardedText.text = "30 Diamonds Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 26) {
			PlayerPrefs.SetInt ("TotalKeys",PlayerPrefs.GetInt("TotalKeys")+30);
			mui.mainTotalKeys.text = PlayerPrefs.GetInt ("TotalKeys").ToString ();
			PlayerPrefs.SetInt ("Day", 27);
			Day26.SetActive (false);
			Day27.SetActive (true);
			CoinsRewardedText.text = "30 Keys Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 27) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+5500);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 28);
			Day27.SetActive (false);
			Day28.SetActive (true);
			CoinsRewardedText.text = "5500 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 28) {
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+8000);
			mui.MainTotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
			PlayerPrefs.SetInt ("Day", 29);
			Day28.SetActive (false);
			Day29.SetActive (true);
			CoinsRewardedText.text = "8000 Coins Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 29) {
			PlayerPrefs.SetInt ("TotalDiamonds",PlayerPrefs.GetInt("TotalDiamonds")+40);
			mui.diamondtext.text = PlayerPrefs.GetInt ("TotalDiamonds").ToString ();
			PlayerPrefs.SetInt ("Day", 30);
			Day29.SetActive (false);
			Day30.SetActive (true);
			CoinsRewardedText.text = "40 Diamonds Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 30) {
			PlayerPrefs.SetInt ("TotalKeys",PlayerPrefs.GetInt("TotalKeys")+40);
			mui.mainTotalKeys.text = PlayerPrefs.GetInt ("TotalKeys").ToString ();
			PlayerPrefs.SetInt ("Day", 31);
			Day30.SetActive (false);
			Day31.SetActive (true);
			CoinsRewardedText.text = "40 Keys Rewarded";
		} else if (PlayerPrefs.GetInt ("Day") == 31) {
			PlayerPrefs.SetInt ("TotalDiamonds",PlayerPrefs.GetInt("TotalDiamonds")+50);
			mui.diamondtext.text = PlayerPrefs.GetInt ("TotalDiamonds").ToString ();
			Day31.SetActive (false);
			CoinsRewardedText.text = "50 Diamonds Rewarded";
		}
		// These copy the text of this component's own MainTotalCoins field, while the branches
		// above write mui.MainTotalCoins, so they pick up the new sum only if that field already
		// reflects it.
		UpgradeTotalCoins.text = MainTotalCoins.text;
		LuckyDrawTotalCoins.text = MainTotalCoins.text;

		// Reading back the value written at the top makes oldDate the collection time, so the next
		// 24-hour wait starts now; this must come after that write.
		string oldDatestring = PlayerPrefs.GetString("PlayDate");
		oldDate= Convert.ToDateTime (oldDatestring);
		CollectDailyRewardObj.SetActive (false);
		// Cleared before the coroutine starts so that its first tick redraws the countdown instead
		// of idling.
		StartCounting = false;
		// Restarts the countdown from the new oldDate, started by name as in Start.
		StartCoroutine ("Counting");
		// The confirmation panel shows the text set in the chosen branch and is hidden two seconds
		// later by CoinsRewarded.
		CoinsRewardedPanel.SetActive (true);
		Invoke ("CoinsRewarded", 2);
	}
	/// <summary>
	/// Reached only through Invoke by name, so its name must match the string passed there.
	/// </summary>
	void CoinsRewarded()
	{
		CoinsRewardedPanel.SetActive (false);
	}
/// <summary>
/// Button handler that returns from the reward panel to the main panel.
/// </summary>
public void BackToMain()
{
		MainPanel.SetActive (true);
		DailyRewardPanel.SetActive (false);
}
}
