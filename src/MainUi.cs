/*
 * Runs a game's main menu, keeping its lasting state in PlayerPrefs: coin, diamond and key
 * balances, owned cars, drones, paints and weapons, and upgrade levels. Start rebuilds the screen
 * from those saved values and writes a few choices into GameManager statics, such as the road and
 * whether the upgrade popup shows. Purchase handlers share one flow: compare a balance with a
 * fixed or saved price, deduct it, flag the item or advance its level, refresh labels and bars,
 * play a success or failure clip, and log an analytics event. Rewarded ads are requested by
 * writing a purpose tag into GameManager before calling AdsManager, and the ad reward toast and
 * the lucky draw run as coroutines on timed panels. Cars and drones are browsed through 1-based
 * index fields that CarUpDown and DroneUpDown shift and redraw; passing 0 only redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

/// <summary>
/// Apart from its 1-based browse indices, the class holds no state of its own. All lasting data
/// sits in PlayerPrefs and GameManager statics, so a fresh load of the scene rebuilds everything in
/// Start from those sources.
/// </summary>
public class MainUi : MonoBehaviour
{

    /// <summary>
    /// keyBuysWhenPlayUnable is the prompt OnPlayPressed shows when no keys are left. keysNotBuy
    /// swaps that prompt for watchVideoPanel. The two key-ad result panels each have their own open
    /// and close handlers.
    /// </summary>
    public GameObject shopPanel, buyKeysPanel, buyCoinsPanel, keyBuysWhenPlayUnable, watchVideoPanel, notRewardedForKeyPanel, keyRewardedPanel;
    /// <summary>
    /// On/Off image pairs for the three upgrade tabs. Each tab handler shows exactly one image of
    /// every pair, and the drone pair is the one the codex tab switches on.
    /// </summary>
    public GameObject upgradeCarOnImage,upgradeCarOffImage,droneOnImage,droneOffImage,pickupOnImage,pickupOffImage;
    /// <summary>
    /// Lucky draw arrays share an index: item i, highlight LuckyDrawHighLightedImages[i] and
    /// awarded marker LuckyDrawIsAwarded[i]. ProcessLuckyDraw indexes them with the prize number
    /// minus one, so prizes 1 to 9 need at least nine entries in each array.
    /// </summary>
    public GameObject[] LuckyDrawItems, LuckyDrawIsAwarded;
    public Image[] LuckyDrawHighLightedImages;
    /// <summary>
    /// DiceBtn opens the lucky draw from the main panel. It stays visible while at least one draw
    /// mode (coins or ad) is unused, and hides once GameManager flags both as used.
    /// </summary>
    public GameObject LuckyDrawPanel, LuckyDrawTapToContinueBtn, DiceBtn, LuckDrawHighLightedImagesHolder, LuckyDrawByCoinsBtn, LuckyDrawByAdBtn;
    /// <summary>
    /// BuyOrNOtAudioSource is shared by every purchase handler. Its clip is reassigned right before
    /// each Play, so the last assignment decides whether the buy or the refusal sound is heard.
    /// </summary>
    public AudioSource BuyOrNOtAudioSource, LuckyDrawAudioSource;
    public AudioClip BuyClip, NotBuyClip;
    /// <summary>
    /// One marker per main weapon level 1 to 10. The element at level minus one is active while
    /// that level is the next one for sale.
    /// </summary>
    public GameObject[] MainWeaponUpgrade;
    /// <summary>
    /// Tab buttons and the containers they reveal. SetUpgradeCointainers always sets all six of
    /// them together.
    /// </summary>
    public Button UpgradeCarBtn, UpgradePickupsBtn, CodexBtn;
    public GameObject UpgradeCarContainer, UpgradePickupsContainer, CodexContainer;
    /// <summary>
    /// MainEarnCoins is shown in Start while GameManager.RewardedForAdMain is "No", and it is
    /// hidden again once a rewarded coin ad pays out.
    /// </summary>
    public GameObject UpgradePopUpPanel,MainEarnCoins, EarnCoinsPanel;

    /// <summary>
    /// The exposed mixer parameters "Sfx" and "Music" are written here under the same names that
    /// PlayerPrefs uses to persist them.
    /// </summary>
    public UnityEngine.Audio.AudioMixer audiomixer;
    public Slider SFXSlider, MusicSlider;
    /// <summary>
    /// Saved under "Sensitivity". In this class the value is only restored onto the slider in Start
    /// and persisted by PlayerControlSensitivity.
    /// </summary>
    public Slider PlayerControlSensitivitySlider;

    public GameObject InstructionsPanel,MainPanel, SettingsPanel, UpgradeCarPanel;
    /// <summary>
    /// Coins appear on three labels (MainTotalCoins, UpgradeTotalCoins, LuckyDrawTotalCoins), which
    /// SetAllTotalCoinTextsOfPanels keeps in step. Some handlers refresh only MainTotalCoins.
    /// </summary>
    public Text MainTotalCoins, mainTotalKeys, InstructionsDesText, InstructionsBtnText, LuckyDrawTotalCoins;

    //subPanels
    public GameObject Upgrades, SubMenuMainWeaponUpgrade, SubSideWeaponUpgrade, SubTopGunUpgrade, SubMenuArmorUpgrade, SubMenuPaint, NotEnoughCoinsPanel, SubSideWeaponUpgrade2, SubSideWeaponUpgrade3, SubSideWeaponUpgrade4, SubSideWeaponUpgrade5, SubSideWeaponUpgrade6, SubSideWeaponUpgrade7, SubSideWeaponUpgrade8;
    /// <summary>
    /// SidePistolsObj needs at least eight entries, because indices 0 to 7 are set below.
    /// TopMachineGunObj is indexed by the saved car number minus one.
    /// </summary>
    public GameObject[] SidePistolsObj, TopMachineGunObj;
    public Text UpgradeTotalCoins, MainWeaponUpgradeBtnText, ArmorUpgradeBtnText;
    /// <summary>
    /// Every upgrade has a fill bar on the overview and a Sub copy in its submenu. Every write in
    /// this class sets both bars of a pair to the same value.
    /// </summary>
    public Image MainWeaponLevelFillImage, SideWeaponLevelFillImage, ArmorLevelFillImage, TopGunLevelFillImage, SubMainWeaponLevelFillImage, SubSideWeaponLevelFillImage, SubArmorLevelFillImage, SubTopGunLevelFillImage, SideWeaponLevelFillImage2, SideWeaponLevelFillImage3, SideWeaponLevelFillImage4, SideWeaponLevelFillImage5, SideWeaponLevelFillImage6, SideWeaponLevelFillImage7, SideWeaponLevelFillImage8, SubSideWeaponLevelFillImage2, SubSideWeaponLevelFillImage3, SubSideWeaponLevelFillImage4, SubSideWeaponLevelFillImage5, SubSideWeaponLevelFillImage6, SubSideWeaponLevelFillImage7, SubSideWeaponLevelFillImage8;

    /// <summary>
    /// Four of the pickups share one scheme: the level is saved as CurrentXPickupUpgrade, the bar
    /// fills to level/10 minus 0.1, the label shows level minus one, and the buy button is hidden
    /// once the level passes 10. Double coins uses two steps and a second fill image instead.
    /// </summary>
    public GameObject BoostDecriptionPanel, MagnetDecriptionPanel, DoubleBulletsDecriptionPanel, TwoXDecriptionPanel, DoubleCoinsDecriptionPanel;
    public Text BoostPickupUpgradeBtnText, MagnetPickupUpgradeBtnText, DoubleBulletsPickupUpgradeBtnText, TwoXPickupUpgradeBtnText, BoostPickupUpgradeLevelText, MagnetPickupUpgradeLevelText, DoubleBulletsPickupUpgradeLevelText, TwoXPickupUpgradeLevelText, DoubleCoinsPickupUpgradeLevelText;
    public Image BoostPickupLevelFillImage, MagnetPickupLevelFillImage, DoubleBulletsPickupLevelFillImage, TwoXPickupLevelFillImage;
    public GameObject DoubleCoinsFillSecondImage, BoostPickupUpgradeBtn, MagnetPickupUpgradeBtn, DoubleBulletsPickupUpgradeBtn, TwoXPickupUpgradeBtn, DoubleCoinsPickupUpgradeBtn;

    /// <summary>
    /// Browse controls for cars and drones. The shown code keeps the browse indices inside the
    /// arrays only by hiding the arrow objects at either end of the range.
    /// </summary>
    public Button  DroneUpgradeOrSelectBtn, CarSelectButton;
    public GameObject UpDroneBtn, DownDroneBtn, UpCarButton, DownCarButton;
    public GameObject[] Cars, DroneUpgrades;
    public GameObject DroneUpgradeBtnCoinImagObje, DroneUpgradeBtnCoinTextObj, DroneUpgradeBtnSelectTextObj;
    public GameObject CarCoinImage, CarCoinTextObj, CarSelectTextObj, PaintText2, PaintText3, PaintText4;
    /// <summary>
    /// SideWeapons moves in step with Cars in CarUpDown, and only the indexed entry of each array
    /// is active.
    /// </summary>
    public GameObject[] SideWeapons;
    /// <summary>
    /// Each paint object has a child named "Tick" whose Image marks the applied paint. The matching
    /// sprite is put on CarImage when the paint is applied.
    /// </summary>
    public GameObject Paint1, Paint2, Paint3, Paint4;
    public Sprite Paint1Sprite, Paint2Sprite, Paint3Sprite, Paint4Sprite;
    public Image CarImage;

    /// <summary>
    /// NotEnoughCash shows RewardedAdVideoBtn only while the main coin ad has not yet been
    /// rewarded.
    /// </summary>
    public GameObject RewardedAdVideoBtn;
    public Text NotEnoughCoinsDesText;

    /// <summary>
    /// A toast that reports the outcome of a rewarded ad and hides itself after three seconds of
    /// real time.
    /// </summary>
    public GameObject RewardedByAdOrNotPanel;
    public Text RewardedByAdOrNotText;

    /// <summary>
    /// These five key icons reflect the saved key count only in Start. Later purchases and spending
    /// update mainTotalKeys but leave the icons as they were.
    /// </summary>
    public GameObject firstKey, secondKey, thirdKey, fourthKey, fifthKey;
    /// <summary>
    /// upgradeDroneText shows a saved integer for the drone on screen at Start, read from a key
    /// built as "UD" + drone number + "upgradeDrone".
    /// </summary>
    public Text diamondtext, upgradeDroneText;
    /// <summary>
    /// Ten drone stat bars and buttons, paired by number: d1 goes with b1 and key "FirstFill", and
    /// so on up to d10, b10 and "TenthFill".
    /// </summary>
    public Image d1, d2, d3, d4, d5, d6, d7, d8, d9, d10;
    public Button b1, b2, b3, b4, b5, b6, b7, b8, b9, b10;

    /// <summary>
    /// Dialogue images and skip buttons; Start sets their first-step visibility.
    /// </summary>
    public GameObject enemyImage, firstESkip, secondESkip, playerImage, firstPSkip, secondPSkip, secondConvoEnemyskip,resumeLetsGo;

    /// <summary>
    /// Browse indices are 1-based, and code subtracts one whenever it indexes an array with them.
    /// </summary>
    private int CurrentWeaponDisplaying = 1;
    private int CurrentDroneShowing = 1;


    /// <summary>
    /// OnPlayPressed can overwrite this with the saved car before the play scene loads, when the
    /// car on screen is not owned.
    /// </summary>
    public int CurrentCarShowing = 1;
    public int CurrentSideWeaponShow = 1;

    /// <summary>
    /// Rebuilds the menu from saved state. The order matters in places: coin labels are filled
    /// first, OnUpgradeCarClick picks the default tab, and CarUpDown(0) runs only after
    /// CurrentCarShowing holds the saved car, because it hides and shows entries by that index.
    /// </summary>
    void Start()
    {

        // The dialogue starts on the enemy's first line: the enemy image and both first skip
        // buttons are visible, while the player image and the later steps are hidden.
        secondConvoEnemyskip.SetActive(false);
        resumeLetsGo.SetActive(false);
        enemyImage.SetActive(true);
        playerImage.SetActive(false);

        firstESkip.SetActive(true);
        firstPSkip.SetActive(true);
        secondESkip.SetActive(false);
        secondPSkip.SetActive(false);

        // Resets time to normal speed. ProcessLuckyDraw waits with scaled WaitForSeconds and would
        // stall at a time scale of zero.
        Time.timeScale = 1;

        // Drone stat bars restore their saved fills. A key that was never written reads as 0,
        // which shows an empty bar.
        d1.fillAmount = PlayerPrefs.GetFloat("FirstFill");
        d2.fillAmount = PlayerPrefs.GetFloat("SecondFill");
        d3.fillAmount = PlayerPrefs.GetFloat("ThirdFill");
        d4.fillAmount = PlayerPrefs.GetFloat("FourthFill");
        d5.fillAmount = PlayerPrefs.GetFloat("FifthFill");
        d6.fillAmount = PlayerPrefs.GetFloat("SixthFill");
        d7.fillAmount = PlayerPrefs.GetFloat("SeventhFill");
        d8.fillAmount = PlayerPrefs.GetFloat("EightFill");
        d9.fillAmount = PlayerPrefs.GetFloat("NineFill");
        d10.fillAmount = PlayerPrefs.GetFloat("TenthFill");

        // Fills all three coin labels from TotalCoins before any panel can show them.
        SetAllTotalCoinTextsOfPanels();

        // On first launch there is no "Sfx" key, so a default of 0 goes to both the mixer and
        // PlayerPrefs. From then on the saved value wins and the slider is set to match.
        if (PlayerPrefs.HasKey("Sfx"))
        {
            audiomixer.SetFloat("Sfx", PlayerPrefs.GetFloat("Sfx"));
            SFXSlider.value = PlayerPrefs.GetFloat("Sfx");

        }
        else
        {
            audiomixer.SetFloat("Sfx", 0f);
            PlayerPrefs.SetFloat("Sfx", 0f);
            SFXSlider.value = PlayerPrefs.GetFloat("Sfx");
        }
        if (PlayerPrefs.HasKey("Music"))
        {

            audiomixer.SetFloat("Music", PlayerPrefs.GetFloat("Music"));
            MusicSlider.value = PlayerPrefs.GetFloat("Music");
        }
        else
        {
            // Music starts at -25 on first launch, and the same number is saved so later launches
            // take the HasKey branch.
            audiomixer.SetFloat("Music", -25 );
            PlayerPrefs.SetFloat("Music", -25);
            MusicSlider.value = PlayerPrefs.GetFloat("Music");
        
        }

        // An unset sensitivity reads as 0.
        PlayerControlSensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity");
        mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
        diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
        // Key icons, one branch per count. Example: 3 keys lights the first three icons and hides
        // the last two, while 7 keys falls into this first branch and lights all five. A negative
        // count matches no branch and leaves the icons as they were set in the scene.
        if (PlayerPrefs.GetInt("TotalKeys") >= 5)
        {

            firstKey.SetActive(true);
            secondKey.SetActive(true);
            thirdKey.SetActive(true);
            fourthKey.SetActive(true);
            fifthKey.SetActive(true);

        }
        if (PlayerPrefs.GetInt("TotalKeys") == 4)
        {

            firstKey.SetActive(true);
            secondKey.SetActive(true);
            thirdKey.SetActive(true);
            fourthKey.SetActive(true);
            fifthKey.SetActive(false);

        }
        if (PlayerPrefs.GetInt("TotalKeys") == 3)
        {

            firstKey.SetActive(true);
            secondKey.SetActive(true);
            thirdKey.SetActive(true);
            fourthKey.SetActive(false);
            fifthKey.SetActive(false);

        }
        if (PlayerPrefs.GetInt("TotalKeys") == 2)
        {

            firstKey.SetActive(true);
            secondKey.SetActive(true);
            thirdKey.SetActive(false);
            fourthKey.SetActive(false);
            fifthKey.SetActive(false);

        }
        if (PlayerPrefs.GetInt("TotalKeys") == 1)
        {

            firstKey.SetActive(true);
            secondKey.SetActive(false);
            thirdKey.SetActive(false);
            fourthKey.SetActive(false);
            fifthKey.SetActive(false);

        }
        if (PlayerPrefs.GetInt("TotalKeys") == 0)
        {

            firstKey.SetActive(false);
            secondKey.SetActive(false);
            thirdKey.SetActive(false);
            fourthKey.SetActive(false);
            fifthKey.SetActive(false);

        }

        // An owned paint hides its price label. Only paints 2 to 4 have such a label.
        if (PlayerPrefs.GetString("IsPaint2Buy").Equals("Yes"))
        {
            PaintText2.SetActive(false);

        }
        if (PlayerPrefs.GetString("IsPaint3Buy").Equals("Yes"))
        {
            PaintText3.SetActive(false);

        }
        if (PlayerPrefs.GetString("IsPaint4Buy").Equals("Yes"))
        {
            PaintText4.SetActive(false);

        }
        // Applies the saved paint: its button is disabled so it cannot be chosen again, its tick
        // is shown and the car sprite is swapped. A saved value that matches none of the four
        // names leaves the scene defaults in place.
        if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint1"))
        {
            Paint1.GetComponent<Button>().interactable = false;
            Paint1.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
            CarImage.sprite = Paint1Sprite;

        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint2"))
        {

            Paint2.GetComponent<Button>().interactable = false;
            Paint2.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
            PaintText2.SetActive(false);
            CarImage.sprite = Paint2Sprite;

        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint3"))
        {
            Paint3.GetComponent<Button>().interactable = false;
            Paint3.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
            PaintText3.SetActive(false);
            CarImage.sprite = Paint3Sprite;

        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint4"))
        {
            Paint4.GetComponent<Button>().interactable = false;
            Paint4.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
            PaintText4.SetActive(false);
            CarImage.sprite = Paint4Sprite;

        }

        //Determining the current road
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
        // Advance by one and wrap 4 to 1. The final mapping is: Level 0, 3, 6 give road 2; Level
        // 1, 4 give road 1; Level 2, 5 give road 3. A negative level gives a negative remainder,
        // matches no branch above, and just advances whatever road GameManager already held.
        GameManager.CurrentRoad++;
        if (GameManager.CurrentRoad == 4)
            GameManager.CurrentRoad = 1;

        // ShowUpgradePanel is a string flag. The popup shows once, and the flag is reset to
        // "False" so the next Start skips it.
        if (GameManager.ShowUpgradePanel.Equals("True"))
        {

            UpgradePopUpPanel.SetActive(true);
            GameManager.ShowUpgradePanel = "False";
        }
        // MainEarnCoins shows only while the main coin ad has not paid out, and
        // CoinsRewardedByAdOrNot hides it after a reward.
        if (GameManager.RewardedForAdMain.Equals("No"))
        {
            MainEarnCoins.SetActive(true);
        }

        //MAIN WEAPON UPGRADE UPDATE
        if (PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") <= 10)
        {

            // The array index is the level minus one, so this needs a saved level from 1 to 10.
            // Level 11 is the maxed state and skips the marker entirely.
            MainWeaponUpgrade[PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1].SetActive(true);

        }//11 is max

        // MainWeaponLevel is a saved fraction from 0 to 1. AdjustMainWeaponUpgrade adds 0.1 per
        // purchase and sets it to exactly 1 at the last level.
        MainWeaponLevelFillImage.fillAmount = PlayerPrefs.GetFloat("MainWeaponLevel");
        SubMainWeaponLevelFillImage.fillAmount = PlayerPrefs.GetFloat("MainWeaponLevel");

        // The price label reads the cost saved for the current level under "MainWeapon" + level +
        // "UpgradeAmount". At level 4, for example, the key is MainWeapon4UpgradeAmount.
        MainWeaponUpgradeBtnText.text = PlayerPrefs.GetInt("MainWeapon" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade").ToString() + "UpgradeAmount").ToString();

        //ARMOR UPGRADE DECISION
        ArmorLevelFillImage.fillAmount = PlayerPrefs.GetFloat("ArmorLevel");
        // The armor bar and price follow the same scheme, keyed by "Armor" and
        // CurrentArmorUpgrade.
        SubArmorLevelFillImage.fillAmount = PlayerPrefs.GetFloat("ArmorLevel");

        ArmorUpgradeBtnText.text = PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade").ToString() + "UpgradeAmount").ToString();

        //PickUps Panel
        BoostPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") / 10 - .1f;
        // The bar fills to level/10 minus 0.1: level 1 is empty, level 5 shows 0.4, and the maxed
        // level 11 shows 1. The buy button and its price show only while the level is at most 10.
        if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") <= 10)
        {
            BoostPickupUpgradeBtn.SetActive(true);
            BoostPickupUpgradeBtnText.text = PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade").ToString() + "UpgradeAmount").ToString();
        }
        else
            BoostPickupUpgradeBtn.SetActive(false);
        // The label shows the level minus one, so saved level 1 reads "Level 0" and the maxed
        // value 11 reads "Level 10".
        BoostPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") - 1).ToString();

        // Magnet pickup, same bar, button and label scheme, with prices under "MagnetPickup" +
        // level + "UpgradeAmount".
        MagnetPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") / 10 - .1f;
        if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") <= 10)
        {
            MagnetPickupUpgradeBtn.SetActive(true);
            MagnetPickupUpgradeBtnText.text = PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade").ToString() + "UpgradeAmount").ToString();
        }
        else
            MagnetPickupUpgradeBtn.SetActive(false);
        MagnetPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") - 1).ToString();

        // Double bullets pickup, same scheme, with prices under "DoubleBulletsPickup" + level +
        // "UpgradeAmount".
        DoubleBulletsPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") / 10 - .1f;
        if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") <= 10)
        {
            DoubleBulletsPickupUpgradeBtn.SetActive(true);
            DoubleBulletsPickupUpgradeBtnText.text = PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade").ToString() + "UpgradeAmount").ToString();
        }
        else
            DoubleBulletsPickupUpgradeBtn.SetActive(false);
        DoubleBulletsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") - 1).ToString();

        // TwoX pickup, same scheme, with prices under "TwoXPickup" + level + "UpgradeAmount".
        TwoXPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") / 10 - .1f;
        if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") <= 10)
        {
            TwoXPickupUpgradeBtn.SetActive(true);
            TwoXPickupUpgradeBtnText.text = PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade").ToString() + "UpgradeAmount").ToString();
        }
        else
            TwoXPickupUpgradeBtn.SetActive(false);
        TwoXPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") - 1).ToString();

        // Double coins has only two purchasable steps. Levels up to 2 keep the button; from 3 on,
        // the button goes and the second fill image shows. AdjustDoubleCoinsPickupUpgrade jumps
        // straight to 3.
        if (PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") <= 2)
        {
            DoubleCoinsPickupUpgradeBtn.SetActive(true);
        }
        else
        {
            DoubleCoinsPickupUpgradeBtn.SetActive(false);
            DoubleCoinsFillSecondImage.SetActive(true);
        }
        // The label is the level minus one, so the maxed value 3 shows "Level 2".
        DoubleCoinsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") - 1).ToString();

        // Side Pistols general
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded").Equals("Yes"))
        {
            // Each side weapon is a one-time purchase flagged "Yes". Owning it shows its pistol
            // object and fills both of its bars completely.
            SidePistolsObj[0].SetActive(true);
            SideWeaponLevelFillImage.fillAmount = 1f;
            SubSideWeaponLevelFillImage.fillAmount = 1f;
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded2").Equals("Yes"))
        {
            SidePistolsObj[1].SetActive(true);
            SideWeaponLevelFillImage2.fillAmount = 1f;
            SubSideWeaponLevelFillImage2.fillAmount = 1f;

        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded3").Equals("Yes"))
        {
            SidePistolsObj[2].SetActive(true);
            SideWeaponLevelFillImage3.fillAmount = 1f;
            SubSideWeaponLevelFillImage3.fillAmount = 1f;
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded4").Equals("Yes"))
        {
            SidePistolsObj[3].SetActive(true);
            SideWeaponLevelFillImage4.fillAmount = 1f;
            SubSideWeaponLevelFillImage4.fillAmount = 1f;

        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded5").Equals("Yes"))
        {
            SidePistolsObj[4].SetActive(true);
            SideWeaponLevelFillImage5.fillAmount = 1f;
            SubSideWeaponLevelFillImage5.fillAmount = 1f;
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded6").Equals("Yes"))
        {
            SidePistolsObj[5].SetActive(true);
            SideWeaponLevelFillImage6.fillAmount = 1f;
            SubSideWeaponLevelFillImage6.fillAmount = 1f;
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded7").Equals("Yes"))
        {
            SidePistolsObj[6].SetActive(true);
            SideWeaponLevelFillImage7.fillAmount = 1f;
            SubSideWeaponLevelFillImage7.fillAmount = 1f;
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded8").Equals("Yes"))
        {
            SidePistolsObj[7].SetActive(true);
            SideWeaponLevelFillImage8.fillAmount = 1f;
            SubSideWeaponLevelFillImage8.fillAmount = 1f;
        }

        // Machine Guns
        if (PlayerPrefs.GetString("IsTopGunUpgraded").Equals("Yes"))
        {
            // The top gun object follows the saved car, at index CurrentCar minus one, so an owned
            // top gun needs a saved car of at least 1 here.
            TopMachineGunObj[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
            TopGunLevelFillImage.fillAmount = 1f;
            SubTopGunLevelFillImage.fillAmount = 1f;

        }
        // Opens the upgrade screen on the car tab by default.
        OnUpgradeCarClick();
        //Drone
        if (PlayerPrefs.GetInt("CurrentDrone") != 0)
        {
            // A saved CurrentDrone of 0 means none is saved, so the browser stays on drone 1.
            CurrentDroneShowing = PlayerPrefs.GetInt("CurrentDrone");
        }
        // Uses the drone index set just above. The drone on screen therefore decides which "UD"
        // key is shown.
        upgradeDroneText.text = PlayerPrefs.GetInt("UD" + CurrentDroneShowing.ToString() + "upgradeDrone").ToString();
        // Passing 0 redraws the drone browser without moving it.
        DroneUpDown(0);
        if (PlayerPrefs.GetInt("CurrentCar") != 0)
        {
            // The side-weapon index starts out equal to the car index before the first redraw.
            CurrentCarShowing = PlayerPrefs.GetInt("CurrentCar");
            CurrentSideWeaponShow = CurrentCarShowing;
        }
        // Redraws the car browser at the saved car. It hides entry 1 first, which is the index
        // both fields held at declaration.
        CarUpDown(0);

        // The side-weapon index follows the car index; later arrow presses move both together.
        if (PlayerPrefs.GetInt("CurrentSideWeaponShow") != 0)
        {
            // This overrides the side-weapon index after the redraw has already shown the entry
            // for the car index.
            CurrentSideWeaponShow = PlayerPrefs.GetInt("CurrentSideWeaponShow");
        }

        // Lucky Draw
        if (GameManager.IsLuckyDrawAd)
        {
            // A used draw mode keeps its button hidden for as long as its GameManager flag stays
            // set.
            LuckyDrawByAdBtn.SetActive(false);
        }
        if (GameManager.IsLuckyDrawCoins)
        {

            LuckyDrawByCoinsBtn.SetActive(false);
        }

        // The dice stays visible while at least one mode is unused and hides once both are used.
        if (!GameManager.IsLuckyDrawAd || !GameManager.IsLuckyDrawCoins)
        {

            DiceBtn.SetActive(true);

        }
        else
            DiceBtn.SetActive(false);

    }

    /// <summary>
    /// Slider callback: it applies the value to the mixer at once and persists it, so Start can
    /// restore it on the next launch.
    /// </summary>
    public void Sfx(float SfxValue)
    {
        audiomixer.SetFloat("Sfx",SfxValue);
        PlayerPrefs.SetFloat("Sfx", SfxValue);
    }
    /// <summary>
    /// Same as Sfx, for the "Music" parameter and key.
    /// </summary>
    public void Music(float MusicValue)
    {
        audiomixer.SetFloat("Music",MusicValue);
        PlayerPrefs.SetFloat("Music", MusicValue);
    }

    /// <summary>
    /// Only persists the value; the menu applies it nowhere itself.
    /// </summary>
    public void PlayerControlSensitivity(float sensitivity)
    {
        PlayerPrefs.SetFloat("Sensitivity",sensitivity);
    }

    /// <summary>
    /// The panel toggles below only change visibility, and each also logs its own analytics event
    /// name.
    /// </summary>
    public void openBuyKeysPanel()
    {

        buyKeysPanel.SetActive(true);
        Analytics.CustomEvent("OpenKeysPanel");
    }

    public void closeBuyKeyPanel()
    {
        buyKeysPanel.SetActive(false);
        Analytics.CustomEvent("CloseKeysPanel");

    }
    public void openBuyCoinsPanel()
    {

        buyCoinsPanel.SetActive(true);
        Analytics.CustomEvent("OpenCoinsPanel");

    }

    public void closeBuycoinsPanel()
    {
        buyCoinsPanel.SetActive(false);
        Analytics.CustomEvent("CloseCoinsPanel");

    }
    //SHOP BUTTONS to buy keys

    public void buyFivekeysOnTenDiamonds()
    {
        // Key bundle: 5 diamonds buy 5 keys. The check and the deduction both read TotalDiamonds,
        // so a balance of exactly 5 succeeds and leaves 0.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 5)
        {
            // Keys are credited before diamonds are taken, as two separate PlayerPrefs writes, and
            // each label is refreshed from the value just saved.
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 5);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 5));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        // Logged whether or not the purchase went through, as in every shop handler here.
        Analytics.CustomEvent("ShopButton1Clicked");
    }

    public void buyTenkeysOnTwelveDiamonds()
    {
        // 10 diamonds buy 12 keys. Example: 14 diamonds and 1 key become 4 diamonds and 13 keys.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 10)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 12);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 10));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("ShopButton2Clicked");
    }

    public void buyfifteenkeysOnTwentyDiamonds()
    {
        // 15 diamonds buy 20 keys.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 15)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 20);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 15));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("ShopButton3Clicked");
    }

    public void buytwentykeysOnTwentyfiveDiamonds()
    {
        // 25 diamonds buy 35 keys.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 25)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 35);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 25));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();        

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("ShopButton4Clicked");
    }

    public void buytwentyfivekeysOnThirtyfiveDiamonds()
    {
        // 30 diamonds buy 45 keys.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 30)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 45);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 30));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("ShopButton5Clicked");
    }

    public void buythirtykeysOnfourtyDiamonds()
    {
        // 35 diamonds buy 50 keys.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 35)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 50);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 35));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("ShopButton6Clicked");
    }

    public void buyfourtykeysOnsixtyDiamonds()
    {
        // 50 diamonds buy 70 keys.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 50)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 70);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 50));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("ShopButton7Clicked");
    }

    public void buysixtykeysOneightyDiamonds()
    {
        // 60 diamonds buy 80 keys.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 60)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 80);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 60));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("ShopButton8Clicked");
    }

    public void buyEightykeysOnOneTwentyDiamonds()
    {
        // 80 diamonds buy 100 keys. Example: 95 diamonds and 2 keys become 15 diamonds and 102
        // keys; 79 diamonds play the refusal clip and change nothing.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 80)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 100);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 80));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("ShopButton9Clicked");
    }
    /// <summary>
    /// Starts a run. It maps the saved weapon name to GameManager.CurrentWeapon and starts the
    /// background music. Then it either spends one key and loads the "Play" scene, or shows the
    /// buy-keys prompt when the balance is zero or less.
    /// </summary>
    public void OnPlayPressed()
    {

        // The names map to 1 to 5. An unknown or missing name leaves GameManager.CurrentWeapon at
        // whatever value it already held.
        if (PlayerPrefs.GetString("CurrentWeapon").Equals("RegularCannon"))
            GameManager.CurrentWeapon = 1;
        else if (PlayerPrefs.GetString("CurrentWeapon").Equals("DoubleCannon"))
            GameManager.CurrentWeapon = 2;
        else if (PlayerPrefs.GetString("CurrentWeapon").Equals("Pistols"))
            GameManager.CurrentWeapon = 3;
        else if (PlayerPrefs.GetString("CurrentWeapon").Equals("MachineGun"))
            GameManager.CurrentWeapon = 4;
        else if (PlayerPrefs.GetString("CurrentWeapon").Equals("PistolsAndDoubleCannon"))
            GameManager.CurrentWeapon = 5;

        // Music starts before the key check, so it plays even when the no-keys prompt appears
        // instead.
        GameManager.Instance.PlayBgMusic();
        if (PlayerPrefs.GetInt("TotalKeys") > 0)
        {
            // Play starts with the car on screen when it is owned, else with the saved car (car 1
            // before any is saved); that car is re-marked as owned and current before loading.
            if (!PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
                CurrentCarShowing = Mathf.Max(1, PlayerPrefs.GetInt("CurrentCar"));
            PlayerPrefs.SetString("CarNumber" + CurrentCarShowing.ToString() + "Selected", "Yes");//forcing the current car if the upgradation is missed due to any error
            PlayerPrefs.SetInt("CurrentCar", CurrentCarShowing);
            // LoadScene completes the switch at the end of the frame, so the key deduction and
            // label update below still run in this call.
            SceneManager.LoadScene("Play");

            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") - 1);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
        }
        else
        {
            // A zero or negative key balance routes here, and no key is spent.
            keyBuysWhenPlayUnable.SetActive(true);
        }
        Analytics.CustomEvent("PlayButtonPressed");
    }

    /// <summary>
    /// First step of the no-keys flow: the prompt is swapped for the watch-video panel.
    /// </summary>
    public void keysNotBuy()
    {

        keyBuysWhenPlayUnable.SetActive(false);
        watchVideoPanel.SetActive(true);

    }

    public void closenotbuywhenplayUnable()
    {
        keyBuysWhenPlayUnable.SetActive(false);
    }

    public void closeVideoPanel()
    {
        watchVideoPanel.SetActive(false);
    }

    /// <summary>
    /// The purpose tag is written before the ad call, so GameManager.AdRequestFor already reads
    /// "KeyMain" while the ad runs.
    /// </summary>
    public void watchVideoForKey()
    {
        Analytics.CustomEvent("watchVideoForKeyMain");
        GameManager.AdRequestFor = "KeyMain";
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    /// <summary>
    /// Result panels for the key ad; each one is opened and closed by its own public handler.
    /// </summary>
    public void NotRewardedForKey()
    {
        notRewardedForKeyPanel.SetActive(true);
    }
    public void keyRewarded()
    {
        keyRewardedPanel.SetActive(true);
    }

    public void keyRewardedDone()
    {
        keyRewardedPanel.SetActive(false);
    }
    public void notRewardedDone()
    {
        notRewardedForKeyPanel.SetActive(false);
    }

    // coin shops panel

    public void buyFiveCoinsForFiveDiamonds()
    {
        // Coin bundle: 5 diamonds give 500 coins. Only MainTotalCoins is refreshed here; the
        // upgrade and lucky-draw coin labels catch up at the next SetAllTotalCoinTextsOfPanels
        // call.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 5)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 5));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton1CLicked");
    }

    public void buyOneCoinsFOrTenDiamonds()
    {
        // 10 diamonds give 1000 coins.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 10)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 1000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 10));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton2CLicked");
    }

    public void buy2CoinsForFifteenDiamonds()
    {
        // 15 diamonds give 2000 coins.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 15)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 2000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 15));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton3CLicked");
    }

    public void buyThreeCoinsForTwentyFiveDiamonds()
    {
        // 25 diamonds give 3000 coins.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 25)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 3000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 25));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton4CLicked");
    }

    public void buyFourCOinsForThirtyDiamonds()
    {
        // 30 diamonds give 4000 coins.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 30)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 4000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 30));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton5CLicked");
    }

    public void buyFiveCOinsForthirtyFiveDiamonds()
    {
        // 35 diamonds give 5000 coins.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 35)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 5000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 35));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton6CLicked");
    }

    public void buySevenCoinsForFiftyDiamonds()
    {
        // 50 diamonds give 7000 coins.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 50)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 7000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 50));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton7CLicked");
    }
    public void buyEightCoinsForSixtyDiamonds()
    {
        // 60 diamonds give 8000 coins.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 60)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 8000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 60));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton8CLicked");
    }

    public void buyOneHKForEightyDiamonds()
    {
        // 80 diamonds give 10000 coins. Example: 100 diamonds and 250 coins become 20 diamonds and
        // 10250 coins.
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 80)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 10000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", (PlayerPrefs.GetInt("TotalDiamonds") - 80));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("CoinsBuyButton9CLicked");
    }

    /// <summary>
    /// Settings replace the main panel, and DoneSettings swaps them back.
    /// </summary>
    public void OnSettingsPressed()
    {
        SettingsPanel.SetActive(true);
        MainPanel.SetActive(false);
        Analytics.CustomEvent("OnSettingsPressed");

    }
    /// <summary>
    /// Entering upgrades from the popup hides both the popup and the main panel.
    /// </summary>
    public void OnUpgradeCarPressed()
    {
        UpgradePopUpPanel.SetActive(false);
        UpgradeCarPanel.SetActive(true);
        MainPanel.SetActive(false);
        Analytics.CustomEvent("OnUpgradeCarPressed");

    }
    public void DoneSettings()
    {
        MainPanel.SetActive(true);
        SettingsPanel.SetActive(false);
    }

    /// <summary>
    /// Closing upgrades also hides the paint submenu; the other submenus are not touched.
    /// </summary>
    public void DoneUpgrade()
    {//Done in upgrade panel
        MainPanel.SetActive(true);
        UpgradeCarPanel.SetActive(false);
        SubMenuPaint.SetActive(false);
    }

   

    //upgrade weapon confirmation panel code 

    public void OnWeaponClick()
    {
        // Levels 1 to 10 can be bought. At 11 no submenu opens and the buy clip plays instead.
        if (PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") <= 10)
        {
            Upgrades.SetActive(false);
            SubMenuMainWeaponUpgrade.SetActive(true);
        }
        else
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("OnWeaponClick");
    }
    public void OnSideWeaponClick()
    {
        // Opens only when the flag reads exactly "No". An owned weapon ("Yes") and a key that was
        // never written both take the else branch and only play the buy clip.
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded").Equals("No"))
        {

            Upgrades.SetActive(false);
            SubSideWeaponUpgrade.SetActive(true);
        }
        else
        {

            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();

        }
        Analytics.CustomEvent("OnSideWeaponClick");
    }


    public void OnSideWeaponClick2()
    {

        // Side weapons 2 to 8 also require the car on screen to be owned. Otherwise the click only
        // logs analytics, with no sound.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {
            if (PlayerPrefs.GetString("IsSideWeaponUpgraded2").Equals("No"))
            {
                Upgrades.SetActive(false);
                SubSideWeaponUpgrade2.SetActive(true);
            }
            else
            {
                BuyOrNOtAudioSource.clip = BuyClip;
                BuyOrNOtAudioSource.Play();
            }


        }
        Analytics.CustomEvent("OnSideWeaponClick2");
    }
    public void OnSideWeaponClick3()
    {
        // Same owned-car gate and "No" check as OnSideWeaponClick2, for side weapon 3.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {

            if (PlayerPrefs.GetString("IsSideWeaponUpgraded3").Equals("No"))
            {
                Upgrades.SetActive(false);
                SubSideWeaponUpgrade3.SetActive(true);
            }
            else
            {
                BuyOrNOtAudioSource.clip = BuyClip;
                BuyOrNOtAudioSource.Play();
            }
        }
        Analytics.CustomEvent("OnSideWeaponClick3");
    }
    public void OnSideWeaponClick4()
    {
        // Same gate and check, for side weapon 4.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {

            if (PlayerPrefs.GetString("IsSideWeaponUpgraded4").Equals("No"))
            {
                Upgrades.SetActive(false);
                SubSideWeaponUpgrade4.SetActive(true);
            }
            else
            {
                BuyOrNOtAudioSource.clip = BuyClip;
                BuyOrNOtAudioSource.Play();
            }
        }
        Analytics.CustomEvent("OnSideWeaponClick4");
    }
    public void OnSideWeaponClick5()
    {
        // Same gate and check, for side weapon 5.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {

            if (PlayerPrefs.GetString("IsSideWeaponUpgraded5").Equals("No"))
            {
                Upgrades.SetActive(false);
                SubSideWeaponUpgrade5.SetActive(true);
            }
            else
            {
                BuyOrNOtAudioSource.clip = BuyClip;
                BuyOrNOtAudioSource.Play();
            }
        }
        Analytics.CustomEvent("OnSideWeaponClick5");
    }
    public void OnSideWeaponClick6()
    {
        // Same gate and check, for side weapon 6.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {

            if (PlayerPrefs.GetString("IsSideWeaponUpgraded6").Equals("No"))
            {
                Upgrades.SetActive(false);
                SubSideWeaponUpgrade6.SetActive(true);
            }
            else
            {
                BuyOrNOtAudioSource.clip = BuyClip;
                BuyOrNOtAudioSource.Play();
            }
        }
        Analytics.CustomEvent("OnSideWeaponClick6");
    }

    public void OnSideWeaponClick7()
    {

        // Same gate and check, for side weapon 7.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {

            if (PlayerPrefs.GetString("IsSideWeaponUpgraded7").Equals("No"))
            {
                Upgrades.SetActive(false);
                SubSideWeaponUpgrade7.SetActive(true);
            }
            else
            {
                BuyOrNOtAudioSource.clip = BuyClip;
                BuyOrNOtAudioSource.Play();
            }
        }
        Analytics.CustomEvent("OnSideWeaponClick7");
    }

    public void OnSideWeaponClick8()
    {
        // Same gate and check, for side weapon 8.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {

            if (PlayerPrefs.GetString("IsSideWeaponUpgraded8").Equals("No"))
            {
                Upgrades.SetActive(false);
                SubSideWeaponUpgrade8.SetActive(true);
            }
            else
            {
                BuyOrNOtAudioSource.clip = BuyClip;
                BuyOrNOtAudioSource.Play();
            }
        }
        Analytics.CustomEvent("OnSideWeaponClick8");
    }
    public void OnTopGunClick()
    {
        // The top gun opens its submenu only on an explicit "No", like the first side weapon.
        if (PlayerPrefs.GetString("IsTopGunUpgraded").Equals("No"))
        {
            Upgrades.SetActive(false);
            SubTopGunUpgrade.SetActive(true);
        }
        else
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("OnTopGunClick");
    }
    public void OnArmorClick()
    {
        // Armor opens its submenu for levels 1 to 10. Level 11 means maxed and only plays the buy
        // clip.
        if (PlayerPrefs.GetInt("CurrentArmorUpgrade") <= 10)
        {

            Upgrades.SetActive(false);
            SubMenuArmorUpgrade.SetActive(true);
        }
        else
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("OnArmorClick");
    }
    /// <summary>
    /// The paint submenu always opens; prices are checked per paint in UpgradeOrSelectPaint.
    /// </summary>
    public void OnPaintClick()
    {
        Upgrades.SetActive(false);
        SubMenuPaint.SetActive(true);
    }
    /// <summary>
    /// Undoes the on-screen selection of the paint saved as current: its button becomes clickable
    /// again and its tick is hidden. The saved paint itself is left unchanged, because callers set
    /// it right after.
    /// </summary>
    void handlepaintupgrade()
    {
        if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint1"))
        {
            Paint1.GetComponent<Button>().interactable = true;
            Paint1.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = false;

        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint2"))
        {
            Paint2.GetComponent<Button>().interactable = true;
            Paint2.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = false;
            PaintText2.SetActive(false);

        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint3"))
        {
            Paint3.GetComponent<Button>().interactable = true;
            Paint3.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = false;
            PaintText3.SetActive(false);

        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint4"))
        {
            Paint4.GetComponent<Button>().interactable = true;
            Paint4.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = false;
            PaintText4.SetActive(false);
        }

    }
    /// <summary>
    /// Button handler that takes a paint name. An owned paint is simply applied. An unowned one
    /// costs 150, 200 or 250 coins for paints 2, 3 and 4. Example: with 180 coins, Paint2 leaves 30
    /// and is marked owned, while Paint3 opens the not-enough-coins panel. Paint1 has no price and
    /// is applied only when flagged as owned.
    /// </summary>
    public void UpgradeOrSelectPaint(string buypaint)
    {
        if (buypaint.Equals("Paint1"))
        {
            handlepaintupgrade();
            if (PlayerPrefs.GetString("IsPaint1Buy").Equals("Yes"))
            {
                PlayerPrefs.SetString("CurrentPaint", "Paint1");
                Paint1.GetComponent<Button>().interactable = false;
                Paint1.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                CarImage.sprite = Paint1Sprite;
            }
        }
        else if (buypaint.Equals("Paint2"))
        {
            if (PlayerPrefs.GetString("IsPaint2Buy").Equals("Yes"))
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint2");
                Paint2.GetComponent<Button>().interactable = false;
                Paint2.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText2.SetActive(false);
                CarImage.sprite = Paint2Sprite;
            }
            else if (PlayerPrefs.GetInt("TotalCoins") >= 150)
            {
                // Purchase order: the old selection is cleared, the new paint applied and saved,
                // ownership flagged, and then coins deducted and all three coin labels refreshed.
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint2");
                Paint2.GetComponent<Button>().interactable = false;
                Paint2.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText2.SetActive(false);
                CarImage.sprite = Paint2Sprite;
                PlayerPrefs.SetString("IsPaint2Buy", "Yes");
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 150);
                SetAllTotalCoinTextsOfPanels();

            }
            else
            {
                Debug.Log("Not Enough Cash");
                NotEnoughCash();
            }
        }
        else if (buypaint.Equals("Paint3"))
        {

            if (PlayerPrefs.GetString("IsPaint3Buy").Equals("Yes"))
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint3");
                Paint3.GetComponent<Button>().interactable = false;
                Paint3.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText3.SetActive(false);
                CarImage.sprite = Paint3Sprite;
            }
            else if (PlayerPrefs.GetInt("TotalCoins") >= 200)
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint3");
                Paint3.GetComponent<Button>().interactable = false;
                Paint3.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText3.SetActive(false);
                CarImage.sprite = Paint3Sprite;
                PlayerPrefs.SetString("IsPaint3Buy", "Yes");
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 200);
                SetAllTotalCoinTextsOfPanels();

            }
            else
            {
                Debug.Log("Not Enough Cash");
                NotEnoughCash();
            }
        }
        else if (buypaint.Equals("Paint4"))
        {

            if (PlayerPrefs.GetString("IsPaint4Buy").Equals("Yes"))
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint4");
                Paint4.GetComponent<Button>().interactable = false;
                Paint4.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText4.SetActive(false);
                CarImage.sprite = Paint4Sprite;
            }
            else if (PlayerPrefs.GetInt("TotalCoins") >= 250)
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint4");
                Paint4.GetComponent<Button>().interactable = false;
                Paint4.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText4.SetActive(false);
                CarImage.sprite = Paint4Sprite;
                PlayerPrefs.SetString("IsPaint4Buy", "Yes");
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 250);
                SetAllTotalCoinTextsOfPanels();


            }
            else
            {
                Debug.Log("Not Enough Cash");
                NotEnoughCash();
            }

        }
    }
    /// <summary>
    /// Shows the shortage panel. Its wording and the ad button depend on whether the main coin ad
    /// has already paid out.
    /// </summary>
    public void NotEnoughCash()
    {


        if (GameManager.RewardedForAdMain.Equals("No"))
        {
            NotEnoughCoinsDesText.text = "play more or watch video\nto get coins";
            RewardedAdVideoBtn.SetActive(true);

        }
        else
        {
            NotEnoughCoinsDesText.text = "play more or collect more\ncoins";
            RewardedAdVideoBtn.SetActive(false);
        }
        NotEnoughCoinsPanel.SetActive(true);


    }
    public void CloseNotEnoughCoinsPanel()
    {
        NotEnoughCoinsPanel.SetActive(false);
    }

    /// <summary>
    /// Stores the purpose and the reward amount in GameManager before requesting the ad.
    /// CoinsRewardedByAdOrNot later credits that same GameManager.AdCoins value.
    /// </summary>
    public void ShowRewardedAdForCoins(int coinsamounttoreward)
    {
        GameManager.AdRequestFor = "Coins";
        GameManager.AdCoins = coinsamounttoreward;
        AdsManager.Instance.ShowRewardedVideoAd();
        Analytics.CustomEvent("ShowRewardedAdForCoins");
        
    }

    /// <summary>
    /// A coroutine, so it runs only when started with StartCoroutine. "Rewarded" credits
    /// GameManager.AdCoins and hides both earn-coins entries; any other string shows the
    /// unavailable text. Either way the shortage panel closes and the toast stays up for three
    /// seconds of real time, unaffected by time scale.
    /// </summary>
    public IEnumerator CoinsRewardedByAdOrNot(string rewardedornot)
    {

        if (rewardedornot.Equals("Rewarded"))
        {

            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + GameManager.AdCoins);
            SetAllTotalCoinTextsOfPanels();
            RewardedByAdOrNotText.text = "coins " + GameManager.AdCoins.ToString() + " rewarded";
            MainEarnCoins.SetActive(false);
            EarnCoinsPanel.SetActive(false);

        }
        else
            RewardedByAdOrNotText.text = "video is not\navailable";

        NotEnoughCoinsPanel.SetActive(false);
        RewardedByAdOrNotPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);
        RewardedByAdOrNotPanel.SetActive(false);
        
    }
    public void OpenEarnCoinPanel()
    {
        EarnCoinsPanel.SetActive(true);
    }

    public void DoneEarnCoinsPanel()
    {

        EarnCoinsPanel.SetActive(false);

    }
    public void DoneUpgradePopUpPanel()
    {
        UpgradePopUpPanel.SetActive(false);
    }
    /// <summary>
    /// Closes the submenu named by from and shows Upgrades again. An unknown name closes nothing
    /// but still reveals Upgrades. "SubMenuSideWeapon" closes all eight side-weapon submenus, since
    /// any one of them may be the open one.
    /// </summary>
    public void BackFromSubMenu(string from)
    {

        if (from.Equals("SubMenuMainWeapon"))
        {

            SubMenuMainWeaponUpgrade.SetActive(false);

        }
        else if (from.Equals("SubMenuPaint"))
        {
            SubMenuPaint.SetActive(false);

        }
        else if (from.Equals("SubMenuArmor"))
        {

            SubMenuArmorUpgrade.SetActive(false);

        }
        else if (from.Equals("SubMenuSideWeapon"))
        {

            SubSideWeaponUpgrade.SetActive(false);
            SubSideWeaponUpgrade2.SetActive(false);
            SubSideWeaponUpgrade3.SetActive(false);
            SubSideWeaponUpgrade4.SetActive(false);
            SubSideWeaponUpgrade5.SetActive(false);
            SubSideWeaponUpgrade6.SetActive(false);
            SubSideWeaponUpgrade7.SetActive(false);
            SubSideWeaponUpgrade8.SetActive(false);
        }
        else if (from.Equals("SubMenuTopGun"))
        {
            SubTopGunUpgrade.SetActive(false);
        }

        Upgrades.SetActive(true);
        Analytics.CustomEvent("BackFromSubMenu");
    }
    /// <summary>
    /// The price is read for the current level. AdjustMainWeaponUpgrade re-reads the same key to
    /// deduct it, so the checked and deducted amounts agree.
    /// </summary>
    public void UpgradeMainWeapon()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("MainWeapon" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade").ToString() + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustMainWeaponUpgrade();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeMainWeapon");
    }
    /// <summary>
    /// Completes a main weapon purchase, deducting the cost of the level before it advances.
    /// Example at level 4: marker 4 is hidden, "MainWeaponUpgradeNumber4" is set to "Yes",
    /// MainWeapon4UpgradeAmount is deducted, the level becomes 5, marker 5 is shown, the label
    /// shows MainWeapon5UpgradeAmount and the bar gains 0.1.
    /// </summary>
    void AdjustMainWeaponUpgrade()
    {
        GameManager.CurrentWeapon = PlayerPrefs.GetInt("CurrentMainWeaponUpgrade");
        MainWeaponUpgrade[PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1].SetActive(false);
        PlayerPrefs.SetString("MainWeaponUpgradeNumber" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade").ToString(), "Yes");
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - (PlayerPrefs.GetInt("MainWeapon" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade").ToString() + "UpgradeAmount")));
        SetAllTotalCoinTextsOfPanels();
        // The branches are exclusive: a level raised from 9 to 10 here is not also maxed in the
        // same call. Buying level 10 instead sets the bar to exactly 1, saves 11 and closes the
        // submenu.
        if (PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") + 1);
            MainWeaponUpgrade[PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1].SetActive(true);
            MainWeaponUpgradeBtnText.text = PlayerPrefs.GetInt("MainWeapon" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade").ToString() + "UpgradeAmount").ToString();
            PlayerPrefs.SetFloat("MainWeaponLevel", PlayerPrefs.GetFloat("MainWeaponLevel") + .1f);

        }
        else if (PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") == 10)
        {
            PlayerPrefs.SetFloat("MainWeaponLevel", 1f);
            PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", 11);
            BackFromSubMenu("SubMenuMainWeapon");
        }

        // Both bars are redrawn from the saved fraction after either branch.
        MainWeaponLevelFillImage.fillAmount = PlayerPrefs.GetFloat("MainWeaponLevel");
        SubMainWeaponLevelFillImage.fillAmount = PlayerPrefs.GetFloat("MainWeaponLevel");

    }
    /// <summary>
    /// Same check-then-adjust flow as UpgradeMainWeapon, priced by "Armor" + level +
    /// "UpgradeAmount".
    /// </summary>
    public void UpgradeArmor()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade").ToString() + "UpgradeAmount"))
        {

            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Armor Upgraded");
            AdjustArmorUpgrade();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeArmor");
    }
    /// <summary>
    /// Follows the main weapon flow, and also raises PlayerMaxArmor by one per purchase. Example:
    /// buying level 10 deducts Armor10UpgradeAmount, adds one max armor, fills the bar to 1, saves
    /// level 11 and closes the armor submenu.
    /// </summary>
    void AdjustArmorUpgrade()
    {
        GameManager.CurrentWeapon = PlayerPrefs.GetInt("CurrentArmorUpgrade");
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - (PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade").ToString() + "UpgradeAmount")));
        SetAllTotalCoinTextsOfPanels();
        PlayerPrefs.SetInt("PlayerMaxArmor", PlayerPrefs.GetInt("PlayerMaxArmor") + 1);
        if (PlayerPrefs.GetInt("CurrentArmorUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentArmorUpgrade", PlayerPrefs.GetInt("CurrentArmorUpgrade") + 1);
            ArmorUpgradeBtnText.text = PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade").ToString() + "UpgradeAmount").ToString();
            PlayerPrefs.SetFloat("ArmorLevel", PlayerPrefs.GetFloat("ArmorLevel") + .1f);

        }
        else if (PlayerPrefs.GetInt("CurrentArmorUpgrade") == 10)
        {

            PlayerPrefs.SetFloat("ArmorLevel", 1f);
            PlayerPrefs.SetInt("CurrentArmorUpgrade", 11);

            BackFromSubMenu("SubMenuArmor");
        }
        ArmorLevelFillImage.fillAmount = PlayerPrefs.GetFloat("ArmorLevel");
        SubArmorLevelFillImage.fillAmount = PlayerPrefs.GetFloat("ArmorLevel");

    }

    /// <summary>
    /// Flat price of 5000 coins. On success the flag is saved, both bars filled, the first pistol
    /// shown and the side-weapon submenus closed; otherwise the refusal clip plays and the shortage
    /// panel opens.
    /// </summary>
    public void UpgradeSideWeapon()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded", "Yes");
            SideWeaponLevelFillImage.fillAmount = 1f;
            SubSideWeaponLevelFillImage.fillAmount = 1f;
            SidePistolsObj[0].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeSideWeapon");
    }

    /// <summary>
    /// The same 5000-coin purchase for side weapon 2, shown as SidePistolsObj[1].
    /// </summary>
    public void UpgradeSideWeapon2()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded2", "Yes");
            SideWeaponLevelFillImage2.fillAmount = 1f;
            SubSideWeaponLevelFillImage2.fillAmount = 1f;
            SidePistolsObj[1].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeSideWeapon2");
    }
    /// <summary>
    /// The same purchase for side weapon 3, shown as SidePistolsObj[2].
    /// </summary>
    public void UpgradeSideWeapon3()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded3", "Yes");
            SideWeaponLevelFillImage3.fillAmount = 1f;
            SubSideWeaponLevelFillImage3.fillAmount = 1f;
            SidePistolsObj[2].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeSideWeapon3");
    }
    /// <summary>
    /// The same purchase for side weapon 4, shown as SidePistolsObj[3].
    /// </summary>
    public void UpgradeSideWeapon4()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded4", "Yes");
            SideWeaponLevelFillImage4.fillAmount = 1f;
            SubSideWeaponLevelFillImage4.fillAmount = 1f;
            SidePistolsObj[3].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeSideWeapon4");
    }
    /// <summary>
    /// The same purchase for side weapon 5, shown as SidePistolsObj[4].
    /// </summary>
    public void UpgradeSideWeapon5()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded5", "Yes");
            SideWeaponLevelFillImage5.fillAmount = 1f;
            SubSideWeaponLevelFillImage5.fillAmount = 1f;
            SidePistolsObj[4].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeSideWeapon5");
    }
    /// <summary>
    /// The same purchase for side weapon 6, shown as SidePistolsObj[5].
    /// </summary>
    public void UpgradeSideWeapon6()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded6", "Yes");
            SideWeaponLevelFillImage6.fillAmount = 1f;
            SubSideWeaponLevelFillImage6.fillAmount = 1f;
            SidePistolsObj[5].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeSideWeapon6");
    }
    /// <summary>
    /// The same purchase for side weapon 7, shown as SidePistolsObj[6].
    /// </summary>
    public void UpgradeSideWeapon7()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded7", "Yes");
            SideWeaponLevelFillImage7.fillAmount = 1f;
            SubSideWeaponLevelFillImage7.fillAmount = 1f;
            SidePistolsObj[6].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeSideWeapon7");
    }
    /// <summary>
    /// The same purchase for side weapon 8, shown as SidePistolsObj[7].
    /// </summary>
    public void UpgradeSideWeapon8()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded8", "Yes");
            SideWeaponLevelFillImage8.fillAmount = 1f;
            SubSideWeaponLevelFillImage8.fillAmount = 1f;
            SidePistolsObj[7].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeSideWeapon8");
    }
    /// <summary>
    /// The top gun also costs 5000 coins. Its object is picked by the saved car, so a saved
    /// CurrentCar of at least 1 is needed when it is bought.
    /// </summary>
    public void UpgradeTopGun()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsTopGunUpgraded", "Yes");
            TopGunLevelFillImage.fillAmount = 1f;
            SubTopGunLevelFillImage.fillAmount = 1f;

            TopMachineGunObj[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
            BackFromSubMenu("SubMenuTopGun");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeTopGun");
    }
   /// <summary>
   /// Car tab: its own button is disabled so the active tab cannot be clicked again, the other two
   /// stay clickable, and only the car container shows.
   /// </summary>
   public void OnUpgradeCarClick()
    {
        upgradeCarOnImage.SetActive(true);
        pickupOffImage.SetActive(true);
        droneOffImage.SetActive(true);
        upgradeCarOffImage.SetActive(false);
        droneOnImage.SetActive(false);
        pickupOnImage.SetActive(false);
        SetUpgradeCointainers(false, true, true,true,false,false);
        Analytics.CustomEvent("OnUpgradeCarClick:Top Header");
    }
    /// <summary>
    /// Pickups tab: the same pattern, with the pickups button locked and only the pickups container
    /// shown.
    /// </summary>
    public void OnUpgradePickupClick()
    {

        upgradeCarOnImage.SetActive(false);
        pickupOffImage.SetActive(false);
        droneOffImage.SetActive(true);
        upgradeCarOffImage.SetActive(true);
        droneOnImage.SetActive(false);
        pickupOnImage.SetActive(true);
        SetUpgradeCointainers(true, false, true, false, true, false);
        Analytics.CustomEvent("OnUpgradePickupClick:Top Header");

    }
    /// <summary>
    /// Codex tab: the same pattern, and it lights the drone On image.
    /// </summary>
    public void OnUpgradeCodexClick()
    {
        upgradeCarOnImage.SetActive(false);
        pickupOffImage.SetActive(true);
        droneOffImage.SetActive(false);
        upgradeCarOffImage.SetActive(true);
        droneOnImage.SetActive(true);
        pickupOnImage.SetActive(false);
        SetUpgradeCointainers(true, true, false,false, false,true);
        Analytics.CustomEvent("OnUpgradeCodexClick:Top Header");

    }

    /// <summary>
    /// Sets tab clickability and container visibility in one call. The first three arguments are
    /// button states and the last three are container states, each in car, pickups, codex order.
    /// </summary>
    void SetUpgradeCointainers(bool UpgradeCarBtnIsInterable, bool UpgradePickupsBtnIsInterable, bool CodexBtnIsInterable, bool UpgradeCarContainerOnOff, bool UpgradePickupContainerOnOff, bool CodexContainerOnOff)
    {
        UpgradeCarBtn.interactable =UpgradeCarBtnIsInterable;
        UpgradePickupsBtn.interactable = UpgradePickupsBtnIsInterable;
        CodexBtn.interactable = CodexBtnIsInterable;
        UpgradeCarContainer.SetActive(UpgradeCarContainerOnOff);
        UpgradePickupsContainer.SetActive(UpgradePickupContainerOnOff);
        CodexContainer.SetActive(CodexContainerOnOff);


    }

    /// <summary>
    /// Opens the description panel for the named pickup. Valid names are "Boost", "Magnet",
    /// "DoubleBullets", "TwoX" and "DoubleCoins"; any other name does nothing.
    /// </summary>
    public void ShowPickupsDecriptionPanel(string panelname)
    {
        if (panelname.Equals("Boost"))
        {

            BoostDecriptionPanel.SetActive(true);

        }
        else if (panelname.Equals("Magnet"))
        {
            MagnetDecriptionPanel.SetActive(true);
        }
        else if (panelname.Equals("DoubleBullets"))
        {
            DoubleBulletsDecriptionPanel.SetActive(true);

        }
        else if (panelname.Equals("TwoX"))
        {
            TwoXDecriptionPanel.SetActive(true);

        }
        else if (panelname.Equals("DoubleCoins"))
        {
            DoubleCoinsDecriptionPanel.SetActive(true);

    }
    }

    /// <summary>
    /// Closes the panel opened by the same name; an unknown name does nothing.
    /// </summary>
    public void ClosePickupsDecriptionPanel(string panelname)
    {
        if (panelname.Equals("Boost"))
        {

            BoostDecriptionPanel.SetActive(false);

        }
        else if (panelname.Equals("Magnet"))
        {
            MagnetDecriptionPanel.SetActive(false);

        }
        else if (panelname.Equals("DoubleBullets"))
        {
            DoubleBulletsDecriptionPanel.SetActive(false);

        }
        else if (panelname.Equals("TwoX"))
        {
            TwoXDecriptionPanel.SetActive(false);

        }
        else if (panelname.Equals("DoubleCoins"))
        {
            DoubleCoinsDecriptionPanel.SetActive(false);

        }
    }
    /// <summary>
    /// Checks the price saved for the current boost level, then hands off to
    /// AdjustBoostPickupUpgrade, which deducts that same price.
    /// </summary>
    public void UpgradeBoostPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade").ToString() + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustBoostPickupUpgrade();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeBoostPickup");
    }
    /// <summary>
    /// Deducts the price of the current level, then advances. Example at level 3:
    /// BoostPickup3UpgradeAmount is deducted, the level becomes 4, the label shows
    /// BoostPickup4UpgradeAmount, the bar 0.3 and the text "Level 3". Buying level 10 hides the
    /// button and saves 11, which gives a full bar and "Level 10".
    /// </summary>
    void AdjustBoostPickupUpgrade()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - (PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade").ToString() + "UpgradeAmount")));
        SetAllTotalCoinTextsOfPanels();
        if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + 1);
            BoostPickupUpgradeBtnText.text = PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade").ToString() + "UpgradeAmount").ToString();

        }
        else if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") == 10)
        {
            BoostPickupUpgradeBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", 11);

        }

        // The bar and label are recomputed from the saved level after either branch.
        BoostPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentBoostPickupUpgrade")/10 - .1f;
        BoostPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") - 1).ToString();


    }

    /// <summary>
    /// Magnet purchase check, priced by "MagnetPickup" + level + "UpgradeAmount".
    /// </summary>
    public void UpgradeMagnetPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade").ToString() + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustMagnetPickupUpgrade();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeMagnetPickup");
    }
    /// <summary>
    /// Same advance rule as AdjustBoostPickupUpgrade, for the magnet pickup.
    /// </summary>
    void AdjustMagnetPickupUpgrade()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - (PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade").ToString() + "UpgradeAmount")));
        SetAllTotalCoinTextsOfPanels();
        if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + 1);
            MagnetPickupUpgradeBtnText.text = PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade").ToString() + "UpgradeAmount").ToString();

        }
        else if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") == 10)
        {
            MagnetPickupUpgradeBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", 11);

        }

        MagnetPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade")/10 - .1f;
        MagnetPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") - 1).ToString();

    }

    /// <summary>
    /// Double bullets purchase check, priced by "DoubleBulletsPickup" + level + "UpgradeAmount".
    /// </summary>
    public void UpgradeDoubleBulletsPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade").ToString() + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustDoubleBulletsPickupUpgrade();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeDoubleBulletsPickup");
    }
    /// <summary>
    /// Same advance rule, for the double bullets pickup.
    /// </summary>
    void AdjustDoubleBulletsPickupUpgrade()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - (PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade").ToString() + "UpgradeAmount")));
        SetAllTotalCoinTextsOfPanels();
        if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + 1);
            DoubleBulletsPickupUpgradeBtnText.text = PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade").ToString() + "UpgradeAmount").ToString();

        }
        else if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") == 10)
        {
            DoubleBulletsPickupUpgradeBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", 11);

        }
        DoubleBulletsPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade")/10 - .1f;
        DoubleBulletsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") - 1).ToString();


    }

    /// <summary>
    /// TwoX purchase check, priced by "TwoXPickup" + level + "UpgradeAmount".
    /// </summary>
    public void UpgradeTwoXPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade").ToString() + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustTwoXPickupUpgrade();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeTwoXPickup");
    }
    /// <summary>
    /// Same advance rule, for the TwoX pickup.
    /// </summary>
    void AdjustTwoXPickupUpgrade()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - (PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade").ToString() + "UpgradeAmount")));
        SetAllTotalCoinTextsOfPanels();

        if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + 1);
            TwoXPickupUpgradeBtnText.text = PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade").ToString() + "UpgradeAmount").ToString();

        }
        else if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") == 10)
        {
            TwoXPickupUpgradeBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", 11);

        }
        TwoXPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade")/10 - .1f;
        TwoXPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") - 1).ToString();
 
    }

    /// <summary>
    /// Double coins purchase check, priced by "DoubleCoinsPickup" + level + "UpgradeAmount".
    /// </summary>
    public void UpgradeDoubleCoinsPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("DoubleCoinsPickup" + PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade").ToString() + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustDoubleCoinsPickupUpgrade();

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
        Analytics.CustomEvent("UpgradeDoubleCoinsPickup");
    }
    /// <summary>
    /// A single purchase completes double coins whatever the prior level: the button is hidden, the
    /// second image shown, the level saved as 3 and the label set to "Level 2".
    /// </summary>
    void AdjustDoubleCoinsPickupUpgrade()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - (PlayerPrefs.GetInt("DoubleCoinsPickup" + PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade").ToString() + "UpgradeAmount")));
        SetAllTotalCoinTextsOfPanels();
        {
            DoubleCoinsPickupUpgradeBtn.SetActive(false);
            DoubleCoinsFillSecondImage.SetActive(true);
            PlayerPrefs.SetInt("CurrentDoubleCoinsPickupUpgrade", 3);
            DoubleCoinsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") - 1).ToString();

        }


    }
    /// <summary>
    /// Moves the car browser by UporDown (0 only redraws). The side-weapon index moves by the same
    /// step.
    /// </summary>
    public void CarUpDown(int UporDown)
    {
        // The old car and side weapon are hidden before the indices change, so only the newly
        // indexed pair ends up active.
        Cars[CurrentCarShowing-1].SetActive(false);
        SideWeapons[CurrentSideWeaponShow-1].SetActive(false);
        CurrentCarShowing += UporDown;

        CurrentSideWeaponShow +=UporDown;

        // Arrow visibility changes only near the edges. Index 1 hides UpCarButton and 2 shows it
        // again; 8 hides DownCarButton and 7 shows it again. Example: stepping from 2 to 1 hides
        // UpCarButton, so the UI offers no move below 1.
        if (CurrentCarShowing == 1)
        {
            UpCarButton.SetActive(false);
        }
        else if (CurrentCarShowing == 2)
            UpCarButton.SetActive(true);
        else if (CurrentCarShowing == 7)
            DownCarButton.SetActive(true);
        else if (CurrentCarShowing == 8)
            DownCarButton.SetActive(false);

        Cars[CurrentCarShowing-1].SetActive(true);
        SideWeapons[CurrentSideWeaponShow-1].SetActive(true);

        // An owned car shows "Select". Otherwise its diamond price from "Car" + n +
        // "UpgradedAmount" is shown with the coin icon.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {
            CarCoinImage.SetActive(false);
            CarCoinTextObj.SetActive(false);
            CarSelectTextObj.SetActive(true);
            CarSelectTextObj.GetComponent<Text>().text = "Select";

        }
        else
        {
            CarCoinImage.SetActive(true);
            CarCoinTextObj.SetActive(true);
            CarSelectTextObj.SetActive(false);
            CarCoinTextObj.GetComponent<Text>().text = PlayerPrefs.GetInt("Car" + CurrentCarShowing.ToString() + "UpgradedAmount").ToString();
        }

        // The saved current car overrides the label with "Selected" and locks the button.
        if (CurrentCarShowing == PlayerPrefs.GetInt("CurrentCar"))
        {
            CarSelectTextObj.GetComponent<Text>().text = "Selected";
            CarSelectButton.interactable = false;
        }
        else
            CarSelectButton.interactable = true;
        Analytics.CustomEvent("CarUpDown");
    }
    /// <summary>
    /// Moves the drone browser by upordown, in the same way as CarUpDown but over 1 to 10. The
    /// arrows change at 1, 2, 9 and 10.
    /// </summary>
    public void DroneUpDown(int upordown)
    {

        DroneUpgrades[CurrentDroneShowing - 1].SetActive(false);

        CurrentDroneShowing += upordown;

        if (CurrentDroneShowing == 1)
        {
            UpDroneBtn.SetActive(false);
        }
        else if (CurrentDroneShowing == 2)
            UpDroneBtn.SetActive(true);
        else if (CurrentDroneShowing == 9)
            DownDroneBtn.SetActive(true);
        else if (CurrentDroneShowing == 10)
            DownDroneBtn.SetActive(false);

        DroneUpgrades[CurrentDroneShowing - 1].SetActive(true);

        // An owned drone shows "Select"; any other drone shows its coin price from "Drone" + n +
        // "UpgradeAmount".
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes"))
        {
            DroneUpgradeBtnCoinImagObje.SetActive(false);
            DroneUpgradeBtnCoinTextObj.SetActive(false);
            DroneUpgradeBtnSelectTextObj.SetActive(true);
            DroneUpgradeBtnSelectTextObj.GetComponent<Text>().text = "Select";

        }
        else
        {
            DroneUpgradeBtnCoinImagObje.SetActive(true);
            DroneUpgradeBtnCoinTextObj.SetActive(true);
            DroneUpgradeBtnSelectTextObj.SetActive(false);
            DroneUpgradeBtnCoinTextObj.GetComponent<Text>().text = PlayerPrefs.GetInt("Drone" + CurrentDroneShowing.ToString() + "UpgradeAmount").ToString();
        }

        // The saved current drone reads "Selected" and its button is locked.
        if (CurrentDroneShowing == PlayerPrefs.GetInt("CurrentDrone"))
        {
            DroneUpgradeBtnSelectTextObj.GetComponent<Text>().text = "Selected";
            DroneUpgradeOrSelectBtn.interactable = false;
        }
        else
            DroneUpgradeOrSelectBtn.interactable = true;
        Analytics.CustomEvent("DroneUpDown");
    }
    /// <summary>
    /// Cars are paid in diamonds. An owned car just becomes current. An unowned, affordable car has
    /// its price deducted, is flagged owned and made current. Example: a price of 40 with 50
    /// diamonds leaves 10. CarUpDown(0) then redraws the label to "Selected".
    /// </summary>
    public void PurchaseOrSelectCar()
    {


        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing.ToString() + "Selected").Equals("Yes"))
        {

            PlayerPrefs.SetInt("CurrentCar", CurrentCarShowing);
            CarUpDown(0);
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            

        }
        else
        if (PlayerPrefs.GetInt("Car" + CurrentCarShowing.ToString() + "UpgradedAmount") <= PlayerPrefs.GetInt("TotalDiamonds"))
        {
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - PlayerPrefs.GetInt("Car" + CurrentCarShowing.ToString() + "UpgradedAmount"));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            PlayerPrefs.SetString("CarNumber" + CurrentCarShowing.ToString() + "Selected", "Yes");
            PlayerPrefs.SetInt("CurrentCar", CurrentCarShowing);
            CarUpDown(0);
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            

        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            
        }
        Analytics.CustomEvent("PurchaseOrSelectCar");
    }
    /// <summary>
    /// Drones follow the car flow but cost coins, so all three coin labels are refreshed after a
    /// purchase.
    /// </summary>
    public void PurchaseOrSelectDrone()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes"))
        {

            PlayerPrefs.SetInt("CurrentDrone", CurrentDroneShowing);
            DroneUpDown(0);
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        if (PlayerPrefs.GetInt("Drone" + CurrentDroneShowing.ToString() + "UpgradeAmount") <= PlayerPrefs.GetInt("TotalCoins"))
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Drone" + CurrentDroneShowing.ToString() + "UpgradeAmount"));
            PlayerPrefs.SetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded", "Yes");
            PlayerPrefs.SetInt("CurrentDrone", CurrentDroneShowing);
            SetAllTotalCoinTextsOfPanels();
            DroneUpDown(0);
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("PurchaseOrSelectDrone");
    }
    /// <summary>
    /// A draw costs 200 coins. The flag is set before the coroutine starts, so the button logic at
    /// the end of the draw already sees the coin mode as used.
    /// </summary>
    public void LuckyDrawByCoins()
    {

        if (PlayerPrefs.GetInt("TotalCoins") >= 200)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 200);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();

            GameManager.IsLuckyDrawCoins = true;
            // Started by name, so renaming ProcessLuckyDraw breaks this call without a compile
            // error.
            StartCoroutine("ProcessLuckyDraw");
        }
        else
        {

            // A shortage here opens the panel directly, without the text and ad-button setup that
            // NotEnoughCash does.
            NotEnoughCoinsPanel.SetActive(true);
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
        Analytics.CustomEvent("LuckyDrawByCoins");
    }
    public void LukyDrawByAd()
    {
        // The tag is written before the ad is requested, so GameManager.AdRequestFor already reads
        // "LuckyDraw" during the ad.
        GameManager.AdRequestFor = "LuckyDraw";
        AdsManager.Instance.ShowRewardedVideoAd();
        Analytics.CustomEvent("LukyDrawByAd");
    }
    /// <summary>
    /// A coroutine that shows the unavailable toast for three real-time seconds and also closes the
    /// shortage panel.
    /// </summary>
    public IEnumerator LuckyDrawAdNotAvailable()
    {

        RewardedByAdOrNotText.text = "video is not\navailable";
        NotEnoughCoinsPanel.SetActive(false);
        RewardedByAdOrNotPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);
        RewardedByAdOrNotPanel.SetActive(false);

    }

    /// <summary>
    /// Picks the prize first and saves it at once, then plays the reveal. Both draw buttons stay
    /// hidden for the whole reveal, so a second draw cannot start partway through it.
    /// </summary>
    public IEnumerator ProcessLuckyDraw()
    {

        LuckyDrawByCoinsBtn.SetActive(false);
        LuckyDrawByAdBtn.SetActive(false);
        // Random.value lies in [0, 1]. The cumulative thresholds give 0.70 for 125 coins (item 4),
        // then 0.04 each for 150 coins (8), a TwoX level (7), a DoubleBullets level (5) and a
        // Magnet level (3), 0.02 for a Boost level (1), and 0.04 each for 200 coins (2), drone 1
        // (9) and, as the remainder, the side weapon (6). Example: 0.75 is past 0.74 but within
        // 0.78, so TwoX gains a level.
        float ran = UnityEngine.Random.value;
        int PickedNumber;
        if (ran <= .7f)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 125);
      
            PickedNumber = 4;

        }
        else if (ran <= .74f)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 150);
           
            PickedNumber = 8;

        }
        else if (ran <= .78f)
        {
            // Free pickup levels follow the same advance rule as a purchase but cost nothing. A
            // maxed level of 11 matches neither branch, so it is left unchanged and the bar stays
            // full.
            if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") < 10)
            {
                PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + 1);
                TwoXPickupUpgradeBtnText.text = PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade").ToString() + "UpgradeAmount").ToString();

            }
            else if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") == 10)
            {
                TwoXPickupUpgradeBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", 11);

            }
            TwoXPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") / 10 - .1f;
            TwoXPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") - 1).ToString();

            
            PickedNumber = 7;

        }
        else if (ran <= .82f)
        {
            if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") < 10)
            {
                PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + 1);
                DoubleBulletsPickupUpgradeBtnText.text = PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade").ToString() + "UpgradeAmount").ToString();

            }
            else if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") == 10)
            {
                DoubleBulletsPickupUpgradeBtn.SetActive(false);

                PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", 11);

            }
            DoubleBulletsPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") / 10 - .1f;
            DoubleBulletsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") - 1).ToString();

           
            PickedNumber = 5;
        }
        else if (ran <= .86f)
        {
            if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") < 10)
            {
                PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + 1);
                MagnetPickupUpgradeBtnText.text = PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade").ToString() + "UpgradeAmount").ToString();

            }
            else if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") == 10)
            {
  
                MagnetPickupUpgradeBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", 11);

            }

            MagnetPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") / 10 - .1f;
            MagnetPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") - 1).ToString();


            PickedNumber = 3;
        }
        else if (ran <= .88f)
        {
            if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") < 10)
            {
                PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + 1);
                BoostPickupUpgradeBtnText.text = PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade").ToString() + "UpgradeAmount").ToString();

            }
            else if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") == 10)
            {
                BoostPickupUpgradeBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", 11);

            }

            BoostPickupLevelFillImage.fillAmount = (float)PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") / 10 - .1f;
            BoostPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") - 1).ToString();
           
            
            PickedNumber = 1;
        }
        else if (ran <= .92f)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 200 );
            PickedNumber = 2;

        }
        else if (ran <= .96f)
        {
            // Grants drone 1 and makes it current. DroneUpDown(0) then redraws whichever drone is
            // on screen, so its label becomes "Selected" if that is drone 1.
            PlayerPrefs.SetString("DroneNumber1Upgraded", "Yes");
            PlayerPrefs.SetInt("CurrentDrone", 1);
            DroneUpDown(0);
            PickedNumber = 9;
        }
        else
        {
            PlayerPrefs.SetString("IsSideWeaponUpgraded", "Yes");
            SideWeaponLevelFillImage.fillAmount = 1f;
            SubSideWeaponLevelFillImage.fillAmount = 1f;
            // The side weapon shows as the first pistol, as in Start and UpgradeSideWeapon.
            SidePistolsObj[0].SetActive(true);

            PickedNumber = 6;
        }
        // The flashing cycles through ten random entries for 0.2 s each in scaled time. n indexes
        // both arrays, so LuckyDrawItems must be at least as long as LuckyDrawHighLightedImages.
        int n = 0;
        LuckDrawHighLightedImagesHolder.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(.1f);
            LuckyDrawHighLightedImages[ n = ((int)(UnityEngine.Random.Range(0, LuckyDrawHighLightedImages.Length)))].enabled = true;
            LuckyDrawItems[n].transform.localScale = new Vector2(1.3f, 1.3f);
            LuckyDrawHighLightedImages[n].transform.localScale = new Vector2(1.3f, 1.3f);
            LuckyDrawAudioSource.Play();
            yield return new WaitForSeconds(.1f);
            LuckyDrawHighLightedImages[n].enabled = false;
            LuckyDrawItems[n].transform.localScale = new Vector2(1f, 1f);
            LuckyDrawHighLightedImages[n].transform.localScale = new Vector2(1f, 1f);



        }
        LuckDrawHighLightedImagesHolder.SetActive(false);
        // The real prize is then tinted yellow and pulses five times at 0.1 s per pulse.
        LuckyDrawItems[PickedNumber - 1].GetComponent<Image>().color = Color.yellow;

        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(.05f);
            LuckyDrawItems[PickedNumber - 1].transform.localScale = new Vector2(1.2f, 1.2f);
            yield return new WaitForSeconds(.05f);
            LuckyDrawItems[PickedNumber - 1].transform.localScale = new Vector2(1.3f, 1.3f);
        }

        // Coin labels are refreshed only now, after the reveal, although the prize was saved at
        // the start.
        SetAllTotalCoinTextsOfPanels();
        BuyOrNOtAudioSource.clip = BuyClip;
        BuyOrNOtAudioSource.Play();
        yield return new WaitForSeconds(1f);
        LuckyDrawHighLightedImages[PickedNumber - 1].enabled = false;
        LuckyDrawItems[PickedNumber - 1].transform.localScale = new Vector2(1f, 1f);
        LuckyDrawHighLightedImages[PickedNumber - 1].transform.localScale = new Vector2(1f, 1f);
        LuckyDrawTapToContinueBtn.SetActive(true);
        LuckyDrawItems[PickedNumber - 1].GetComponent<Image>().color = Color.white;


        // Marks the prize as awarded; nothing in this coroutine clears these markers again.
        LuckyDrawIsAwarded[PickedNumber - 1].SetActive(true);


        // Buttons return according to the GameManager flags, so a mode that has been used stays
        // hidden.
        if (GameManager.IsLuckyDrawAd)
        {
            LuckyDrawByAdBtn.SetActive(false);

        }
        else
            LuckyDrawByAdBtn.SetActive(true);
        if (GameManager.IsLuckyDrawCoins)
        {

            LuckyDrawByCoinsBtn.SetActive(false);

        }
        else
            LuckyDrawByCoinsBtn.SetActive(true);
        // The dice hides only when both modes are used, and this coroutine never shows it again.
        if (GameManager.IsLuckyDrawAd && GameManager.IsLuckyDrawCoins)
        {

            DiceBtn.SetActive(false);
        }

        }
    /// <summary>
    /// Returns from the lucky draw to the main panel.
    /// </summary>
    public void LuckyDrawClose()
    {
        MainPanel.SetActive(true);
        LuckyDrawPanel.SetActive(false);
    }

    /// <summary>
    /// Swaps the main panel for the lucky draw panel.
    /// </summary>
    public void LuckyDrawDiceClick()
    {
        MainPanel.SetActive(false);
        LuckyDrawPanel.SetActive(true);
         Analytics.CustomEvent("LuckyDrawDiceClick");
    }
    /// <summary>
    /// Keeps the draw panel open and removes the continue button so the next draw can be chosen.
    /// </summary>
    public void LuckyDrawTapToContinue()
    {
        LuckyDrawPanel.SetActive(true);
        LuckyDrawTapToContinueBtn.SetActive(false);
        Analytics.CustomEvent("LuckyDrawTapToContinue");
    }

    /// <summary>
    /// Reads TotalCoins once and copies the same text to the upgrade and lucky-draw labels.
    /// </summary>
    void SetAllTotalCoinTextsOfPanels()
    {
        MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        UpgradeTotalCoins.text = MainTotalCoins.text;
        LuckyDrawTotalCoins.text = MainTotalCoins.text;
    }

    /// <summary>
    /// Opens the game's store page through the platform URL handler, then logs the event.
    /// </summary>
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.helicopter.shooting.war");
        Analytics.CustomEvent("RateUs");

    }

    /// <summary>
    /// Public refreshers that redraw a label from its saved balance.
    /// </summary>
    public void diamondsUpdate()
    {

        diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
    }
    public void keysUpdate()
    {
        mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
    }
    public void restartUpdatetext()
    {
        mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();

    }

    /// <summary>
    /// Opens the watch-video panel directly, without going through the no-keys prompt.
    /// </summary>
    public void videoPanelOnInPlay()
    {
        watchVideoPanel.SetActive(true);
    }

    public void upgradeDrone1()
    {
        // Each drone stat costs 500 coins per step, is allowed only on an owned drone while its bar
        // is not full, and adds 0.1 to its saved fill. Example: after 3 steps the saved fill is 0.3.
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d1.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("FirstFill", PlayerPrefs.GetFloat("FirstFill") + .1f);
            d1.fillAmount = PlayerPrefs.GetFloat("FirstFill");

            // The button is disabled only in the step that brings its fill to 1. Start does not
            // set these buttons, so they keep their scene state after a reload.
            if (d1.fillAmount == 1)
            {
                b1.interactable = false;
            }

        }
        Analytics.CustomEvent("upgradeDrone1");
    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d2, button b2 and key "SecondFill". The ownership check uses
    /// the drone on screen, but the fill key is shared by all drones.
    /// </summary>
    public void upgradeDrone2()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d2.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("SecondFill", PlayerPrefs.GetFloat("SecondFill") + .1f);
            d2.fillAmount = PlayerPrefs.GetFloat("SecondFill");

            if (d2.fillAmount == 1)
            {
                b2.interactable = false;
            }
        }
        Analytics.CustomEvent("upgradeDrone2");
    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d3, button b3 and key "ThirdFill".
    /// </summary>
    public void upgradeDrone3()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d3.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("ThirdFill", PlayerPrefs.GetFloat("ThirdFill") + .1f);
            d3.fillAmount = PlayerPrefs.GetFloat("ThirdFill");

            if (d3.fillAmount == 1)
            {
                b3.interactable = false;
            }
        }
        Analytics.CustomEvent("upgradeDrone3");

    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d4, button b4 and key "FourthFill".
    /// </summary>
    public void upgradeDrone4()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d4.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("FourthFill", PlayerPrefs.GetFloat("FourthFill") + .1f);
            d4.fillAmount = PlayerPrefs.GetFloat("FourthFill");

            if (d4.fillAmount == 1)
            {
                b4.interactable = false;
            }
        }
        Analytics.CustomEvent("upgradeDrone4");
    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d5, button b5 and key "FifthFill".
    /// </summary>
    public void upgradeDrone5()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d5.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("FifthFill", PlayerPrefs.GetFloat("FifthFill") + .1f);
            d5.fillAmount = PlayerPrefs.GetFloat("FifthFill");

            if (d5.fillAmount == 1)
            {
                b5.interactable = false;
            }
        }
        Analytics.CustomEvent("upgradeDrone5");

    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d6, button b6 and key "SixthFill".
    /// </summary>
    public void upgradeDrone6()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d6.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("SixthFill", PlayerPrefs.GetFloat("SixthFill") + .1f);
            d6.fillAmount = PlayerPrefs.GetFloat("SixthFill");

            if (d6.fillAmount == 1)
            {
                b6.interactable = false;
            }
        }
        Analytics.CustomEvent("upgradeDrone6");
    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d7, button b7 and key "SeventhFill".
    /// </summary>
    public void upgradeDrone7()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d7.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("SeventhFill", PlayerPrefs.GetFloat("SeventhFill") + .1f);
            d7.fillAmount = PlayerPrefs.GetFloat("SeventhFill");

            if (d7.fillAmount == 1)
            {
                b7.interactable = false;
            }
        }
        Analytics.CustomEvent("upgradeDrone7");

    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d8, button b8 and key "EightFill".
    /// </summary>
    public void upgradeDrone8()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d8.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("EightFill", PlayerPrefs.GetFloat("EightFill") + .1f);
            d8.fillAmount = PlayerPrefs.GetFloat("EightFill");

            if (d8.fillAmount == 1)
            {
                b8.interactable = false;

            }
        }
        Analytics.CustomEvent("upgradeDrone8");
    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d9, button b9 and key "NineFill".
    /// </summary>
    public void upgradeDrone9()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d9.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("NineFill", PlayerPrefs.GetFloat("NineFill") + .1f);
            d9.fillAmount = PlayerPrefs.GetFloat("NineFill");

            if (d9.fillAmount == 1)
            {
                b9.interactable = false;
            }
        }
        Analytics.CustomEvent("upgradeDrone9");

    }

    /// <summary>
    /// Same as upgradeDrone1, for bar d10, button b10 and key "TenthFill".
    /// </summary>
    public void upgradeDrone10()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing.ToString() + "Upgraded").Equals("Yes") && d10.fillAmount < 1 & PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetFloat("TenthFill", PlayerPrefs.GetFloat("TenthFill") + .1f);
            d10.fillAmount = PlayerPrefs.GetFloat("TenthFill");

            if (d10.fillAmount == 1)
            {
                b10.interactable = false;
            }
        }
        Analytics.CustomEvent("upgradeDrone10");

    }

    /// <summary>
    /// Hides the shop panel; unlike opening it, closing logs no analytics event.
    /// </summary>
    public void shopClose()
    {

        shopPanel.SetActive(false);

    }
    /// <summary>
    /// Shows the shop panel and logs the click.
    /// </summary>
    public void onShopClick()
    {
        shopPanel.SetActive(true);
        Analytics.CustomEvent("onShopClick");
    }
}
