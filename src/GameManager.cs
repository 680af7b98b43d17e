/*
 * Keeps one GameManager alive across scene loads, writes defaults for saved settings, currencies,
 * upgrade tiers and unlocks when their keys are missing, and switches background music by road.
 * The Instance getter creates the object on demand. Awake either adopts the first copy or destroys
 * any later one, so the PlayerPrefs seeding runs only in the copy that becomes the instance.
 * Shared game flags live in public static fields that any script can read or write; they are not
 * saved. PlayBgMusic reads CurrentRoad, so callers set it first.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance, set in Awake by the first copy to wake. Awake tests it with
    /// Unity's object truth check, so a destroyed instance counts as absent.
    /// </summary>
    private static GameManager instance;


    /// <summary>
    /// PlayBgMusic picks these clips for CurrentRoad 1, 2 and 3. Nothing here assigns them, so they
    /// come from serialized values and stay null on an object made by the Instance getter.
    /// </summary>
    public AudioClip AsphaltBgMusic;
    public AudioClip OffroadBgMusic;
    public AudioClip SnowBgMusic;

    /// <summary>
    /// Static flags shared by all scripts. They are never written to PlayerPrefs, so they keep
    /// their values across scene loads and return to these initializers only when the app restarts.
    /// </summary>
    public static bool BoostIsOn = false;
    public static bool IsLuckyDrawCoins = false;
    public static bool IsLuckyDrawAd = false;

    /// <summary>
    /// Chooses the clip in PlayBgMusic. 1, 2 or 3 picks a clip; 0 (the default) or any other value
    /// keeps whatever clip the AudioSource already has.
    /// </summary>
    public static int CurrentRoad;
    /// <summary>
    /// This static int starts at 1. It is separate from the PlayerPrefs string key CurrentWeapon,
    /// which is seeded with RegularCannon in Awake, and nothing here keeps the two in step.
    /// </summary>
    public static int CurrentWeapon = 1;

    public static int AdCoins;

    /// <summary>
    /// Ad and panel state is held as strings such as Yes/No and True/False, so readers must compare
    /// the exact spelling and case. NotRewardedFor alone starts null rather than with a string.
    /// </summary>
    public static string RewardedForAd = "No";
    public static string NotRewardedFor;
    public static string RewardedForAdMain = "No";
    public static string RewardedForCoin = "No";


    public static string ShowAdPanelOrNot = "Yes";
    public static string AdRequestFor = "Coins";
    public static string AdRequestForKey = "KeyMain";
    public static string AdRequestForKeyInPlay = "key";
    public static string WelcomeBack = "Yes";
    public static string IsGameStart = "True";
    public static string ShowUpgradePanel = "False";


    /// <summary>
    /// Returns the live instance, creating a bare GameManager GameObject if none exists.
    /// AddComponent runs Awake at once, which registers the object and seeds PlayerPrefs before the
    /// getter returns. The new object has no AudioSource and no clips.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("GameManager")
                    .AddComponent<GameManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // Any later copy is destroyed at once along with its whole GameObject, so only one manager
        // holds state and no duplicate seeds or plays music.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            // Keeps the object, along with its AudioSource and clips, alive across scene loads.
            DontDestroyOnLoad(gameObject);


            // Every block below writes a default only when its key is missing, so existing saves
            // are never overwritten. Changing a default here affects only new installs or keys
            // that are not yet stored.
            if (!PlayerPrefs.HasKey("IsMainTutorial"))
            {
                PlayerPrefs.SetString("IsMainTutorial", "Yes");
            }
            if (!PlayerPrefs.HasKey("IsPlayTutorial"))
            {
                PlayerPrefs.SetString("IsPlayTutorial", "Yes");
            }
            if (!PlayerPrefs.HasKey("Sfx"))
            {
                // Sfx starts at 0 and Music at -25. Both are stored as floats, so readers must use
                // GetFloat to get these values back.
                PlayerPrefs.SetFloat("Sfx", 0);
            }
            if (!PlayerPrefs.HasKey("Music"))
            {
                PlayerPrefs.SetFloat("Music", -25);
            }
            if (!PlayerPrefs.HasKey("Sensitivity"))
            {
                PlayerPrefs.SetFloat("Sensitivity", 5.2f);
            }
            if (!PlayerPrefs.HasKey("TotalCoins"))
            {
                // Starting balances for a fresh save are 100 coins, 5 keys and 5 diamonds.
                PlayerPrefs.SetInt("TotalCoins", 100);
            }
            if (!PlayerPrefs.HasKey("TotalKeys"))
            {
                PlayerPrefs.SetInt("TotalKeys", 5);
            }
            if (!PlayerPrefs.HasKey("TotalDiamonds"))
            {
                PlayerPrefs.SetInt("TotalDiamonds", 5);
            }
            if (!PlayerPrefs.HasKey("Level"))
            {
                PlayerPrefs.SetInt("Level", 1);
            }
            if (!PlayerPrefs.HasKey("CL"))
            {
                PlayerPrefs.SetInt("CL", 0);
            }
            if (!PlayerPrefs.HasKey("CurrentLevelScore"))
            {
                PlayerPrefs.SetInt("CurrentLevelScore", 0);
            }
            if (!PlayerPrefs.HasKey("HighScore"))
            {
                PlayerPrefs.SetInt("HighScore", 0);
            }
            // Each vehicle level starts at 1, unlike the weapon levels further down, which start
            // at 0.1.
            if (!PlayerPrefs.HasKey("Tank1Level"))
            {
                PlayerPrefs.SetInt("Tank1Level", 1);
            }
            if (!PlayerPrefs.HasKey("Tank2Level"))
            {
                PlayerPrefs.SetInt("Tank2Level", 1);
            }
            if (!PlayerPrefs.HasKey("HelicopterLevel"))
            {
                PlayerPrefs.SetInt("HelicopterLevel", 1);
            }
            if (!PlayerPrefs.HasKey("VanLevel"))
            {
                PlayerPrefs.SetInt("VanLevel", 1);
            }

            //Enemy Before Stuff. . 
            if (!PlayerPrefs.HasKey("IsEnemyActive"))
            {
                PlayerPrefs.SetString("IsEnemyActive", "No");
            }

            // The big-enemy state starts inactive and not destroyed, with Tank1 as the current
            // enemy.
            if (!PlayerPrefs.HasKey("CurrentBigEnemy"))
            {
                PlayerPrefs.SetString("CurrentBigEnemy", "Tank1");
            }

            if (!PlayerPrefs.HasKey("IsBigEnemyDestroyed"))
            {
                PlayerPrefs.SetString("IsBigEnemyDestroyed", "No");
            }


            // RaceCar Stuff...
            if (!PlayerPrefs.HasKey("IsRegularCannonUpgraded"))
            {
                // Only the regular cannon starts as Yes and the other weapons start as No. The
                // CurrentWeapon key names RegularCannon to match.
                PlayerPrefs.SetString("IsRegularCannonUpgraded", "Yes");
            }

            if (!PlayerPrefs.HasKey("IsDoubleCannonUpgraded"))
            {
                PlayerPrefs.SetString("IsDoubleCannonUpgraded", "No");
            }

            if (!PlayerPrefs.HasKey("IsPistolsUpgraded"))
            {
                PlayerPrefs.SetString("IsPistolsUpgraded", "No");
            }
            if (!PlayerPrefs.HasKey("IsMachinGunUpgraded"))
            {
                PlayerPrefs.SetString("IsMachinGunUpgraded", "No");
            }
            if (!PlayerPrefs.HasKey("IsPistolsAndDoubleCannonUpgraded"))
            {
                PlayerPrefs.SetString("IsPistolsAndDoubleCannonUpgraded", "No");
            }

            if (!PlayerPrefs.HasKey("CurrentWeapon"))
            {
                PlayerPrefs.SetString("CurrentWeapon", "RegularCannon");
            }


            // RaceCar Upg. . 

            //Paint
            if (!PlayerPrefs.HasKey("IsPaint1Buy"))
            {
                // Paint 1 starts bought and selected; paints 2 to 4 start unbought.
                PlayerPrefs.SetString("IsPaint1Buy", "Yes");
            }
            if (!PlayerPrefs.HasKey("IsPaint2Buy"))
            {
                PlayerPrefs.SetString("IsPaint2Buy", "No");
            }
            if (!PlayerPrefs.HasKey("IsPaint3Buy"))
            {
                PlayerPrefs.SetString("IsPaint3Buy", "No");
            }
            if (!PlayerPrefs.HasKey("IsPaint4Buy"))
            {
                PlayerPrefs.SetString("IsPaint4Buy", "No");
            }
            if (!PlayerPrefs.HasKey("CurrentPaint"))
            {
                PlayerPrefs.SetString("CurrentPaint", "Paint1");
            }

            //FIll
            if (!PlayerPrefs.HasKey("FirstFill"))
            {
                // Ten fill values all start at 0.1. The key names spell ordinals unevenly
                // (EightFill, NineFill), so readers must use exactly these strings.
                PlayerPrefs.SetFloat("FirstFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("SecondFill"))
            {
                PlayerPrefs.SetFloat("SecondFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("ThirdFill"))
            {
                PlayerPrefs.SetFloat("ThirdFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("FourthFill"))
            {
                PlayerPrefs.SetFloat("FourthFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("FifthFill"))
            {
                PlayerPrefs.SetFloat("FifthFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("SixthFill"))
            {
                PlayerPrefs.SetFloat("SixthFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("SeventhFill"))
            {
                PlayerPrefs.SetFloat("SeventhFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("EightFill"))
            {
                PlayerPrefs.SetFloat("EightFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("NineFill"))
            {
                PlayerPrefs.SetFloat("NineFill", 0.1f);
            }
            if (!PlayerPrefs.HasKey("TenthFill"))
            {
                PlayerPrefs.SetFloat("TenthFill", 0.1f);
            }

            //Levels
            if (!PlayerPrefs.HasKey("MainWeaponLevel"))
            {
                // These levels are floats starting at 0.1, unlike the integer tier counters below.
                // Dronefill uses a lowercase f.
                PlayerPrefs.SetFloat("MainWeaponLevel", 0.1f);
            }
            if (!PlayerPrefs.HasKey("ArmorLevel"))
            {
                PlayerPrefs.SetFloat("ArmorLevel", 0.1f);
            }
            if (!PlayerPrefs.HasKey("SideWeaponLevel"))
            {
                PlayerPrefs.SetFloat("SideWeaponLevel", 0.1f);
            }
            if (!PlayerPrefs.HasKey("CannonLevel"))
            {
                PlayerPrefs.SetFloat("CannonLevel", 0.1f);
            }
            if (!PlayerPrefs.HasKey("Dronefill"))
            {
                PlayerPrefs.SetFloat("Dronefill", 0.1f);
            }

            // There are ten main-weapon tiers. Tier 1 is owned and free, and tier i costs 150 * (i
            // - 1), so tier 2 costs 150 and tier 10 costs 1350. The flag and cost keys are checked
            // separately, so a missing cost key is refilled even when its flag exists.
            for (int i = 1; i <= 10; i++)
            {
                if (!PlayerPrefs.HasKey("MainWeaponUpgradeNumber" + i.ToString()))
                {
                    if (i == 1)
                    {
                        PlayerPrefs.SetString("MainWeaponUpgradeNumber" + i.ToString(), "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("MainWeaponUpgradeNumber" + i.ToString(), "No");
                    }
                }

                if (!PlayerPrefs.HasKey("MainWeapon" + i.ToString() + "UpgradeAmount"))
                {
                    if (i == 1)
                    {
                        PlayerPrefs.SetInt("MainWeapon" + i.ToString() + "UpgradeAmount", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("MainWeapon" + i.ToString() + "UpgradeAmount", 150 * (i - 1));
                    }
                }
            }

            if (!PlayerPrefs.HasKey("CurrentMainWeaponUpgrade"))
            {
                // Starts at 2, the first tier that is marked No and has a nonzero cost.
                PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", 2);
            }

            // Armor tiers follow the same flags and prices as the main weapon; for example, tier 5
            // costs 150 * 4 = 600.
            for (int j = 1; j <= 10; j++)
            {
                if (!PlayerPrefs.HasKey("ArmorUpgradeNumber" + j.ToString()))
                {
                    if (j == 1)
                    {
                        PlayerPrefs.SetString("ArmorUpgradeNumber" + j.ToString(), "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("ArmorUpgradeNumber" + j.ToString(), "No");
                    }
                }

                if (!PlayerPrefs.HasKey("Armor" + j.ToString() + "UpgradeAmount"))
                {
                    if (j == 1)
                    {
                        PlayerPrefs.SetInt("Armor" + j.ToString() + "UpgradeAmount", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Armor" + j.ToString() + "UpgradeAmount", 150 * (j - 1));
                    }
                }
            }

            if (!PlayerPrefs.HasKey("CurrentArmorUpgrade"))
            {
                PlayerPrefs.SetInt("CurrentArmorUpgrade", 2);
            }
            if (!PlayerPrefs.HasKey("PlayerMaxArmor"))
            {
                // Maximum armor is an integer starting at 10.
                PlayerPrefs.SetInt("PlayerMaxArmor", 10);
            }

            // Eight numbered side-weapon flags plus the top gun all start as No. The first flag
            // has no number suffix.
            if (!PlayerPrefs.HasKey("IsSideWeaponUpgraded"))
            {
                PlayerPrefs.SetString("IsSideWeaponUpgraded", "No");
            }
            if (!PlayerPrefs.HasKey("IsSideWeaponUpgraded2"))
            {
                PlayerPrefs.SetString("IsSideWeaponUpgraded2", "No");
            }
            if (!PlayerPrefs.HasKey("IsSideWeaponUpgraded3"))
            {
                PlayerPrefs.SetString("IsSideWeaponUpgraded3", "No");
            }
            if (!PlayerPrefs.HasKey("IsSideWeaponUpgraded4"))
            {
                PlayerPrefs.SetString("IsSideWeaponUpgraded4", "No");
            }
            if (!PlayerPrefs.HasKey("IsSideWeaponUpgraded5"))
            {
                PlayerPrefs.SetString("IsSideWeaponUpgraded5", "No");
            }
            if (!PlayerPrefs.HasKey("IsSideWeaponUpgraded6"))
            {
                PlayerPrefs.SetString("IsSideWeaponUpgraded6", "No");
            }
            if (!PlayerPrefs.HasKey("IsSideWeaponUpgraded7"))
            {
                PlayerPrefs.SetString("IsSideWeaponUpgraded7", "No");
            }
            if (!PlayerPrefs.HasKey("IsSideWeaponUpgraded8"))
            {
                PlayerPrefs.SetString("IsSideWeaponUpgraded8", "No");
            }
            if (!PlayerPrefs.HasKey("IsTopGunUpgraded"))
            {
                PlayerPrefs.SetString("IsTopGunUpgraded", "No");
            }


            // Pickup counters start at 2, and pickup tier j costs 200 * (j - 1), so tier 2 costs
            // 200 and tier 10 costs 1800. Boost, magnet, 2x and double-bullet pickups all use this
            // same ten-tier shape. Unlike the weapons, they have no owned flags.
            if (!PlayerPrefs.HasKey("CurrentBoostPickupUpgrade"))
            {
                PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", 2);
            }

            for (int j = 1; j <= 10; j++)
            {
                if (!PlayerPrefs.HasKey("BoostPickup" + j.ToString() + "UpgradeAmount"))
                {
                    if (j == 1)
                    {
                        PlayerPrefs.SetInt("BoostPickup" + j.ToString() + "UpgradeAmount", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("BoostPickup" + j.ToString() + "UpgradeAmount", 200 * (j - 1));
                    }
                }
            }


            if (!PlayerPrefs.HasKey("CurrentMagnetPickupUpgrade"))
            {
                PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", 2);
            }

            for (int j = 1; j <= 10; j++)
            {
                if (!PlayerPrefs.HasKey("MagnetPickup" + j.ToString() + "UpgradeAmount"))
                {
                    if (j == 1)
                    {
                        PlayerPrefs.SetInt("MagnetPickup" + j.ToString() + "UpgradeAmount", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("MagnetPickup" + j.ToString() + "UpgradeAmount", 200 * (j - 1));
                    }
                }
            }



            if (!PlayerPrefs.HasKey("CurrentTwoXPickupUpgrade"))
            {
                PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", 2);
            }

            for (int j = 1; j <= 10; j++)
            {
                if (!PlayerPrefs.HasKey("TwoXPickup" + j.ToString() + "UpgradeAmount"))
                {
                    if (j == 1)
                    {
                        PlayerPrefs.SetInt("TwoXPickup" + j.ToString() + "UpgradeAmount", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("TwoXPickup" + j.ToString() + "UpgradeAmount", 200 * (j - 1));
                    }
                }
            }


            if (!PlayerPrefs.HasKey("CurrentDoubleBulletsPickupUpgrade"))
            {
                PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", 2);
            }

            for (int j = 1; j <= 10; j++)
            {
                if (!PlayerPrefs.HasKey("DoubleBulletsPickup" + j.ToString() + "UpgradeAmount"))
                {
                    if (j == 1)
                    {
                        PlayerPrefs.SetInt("DoubleBulletsPickup" + j.ToString() + "UpgradeAmount", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("DoubleBulletsPickup" + j.ToString() + "UpgradeAmount", 200 * (j - 1));
                    }
                }
            }





            if (!PlayerPrefs.HasKey("CurrentDoubleCoinsPickupUpgrade"))
            {
                PlayerPrefs.SetInt("CurrentDoubleCoinsPickupUpgrade", 2);
            }

            // Double coins has only two tiers: tier 1 is free and tier 2 costs a flat 5000. Its
            // counter still starts at 2 like the other pickups.
            for (int j = 1; j <= 2; j++)
            {
                if (!PlayerPrefs.HasKey("DoubleCoinsPickup" + j.ToString() + "UpgradeAmount"))
                {
                    if (j == 1)
                    {
                        PlayerPrefs.SetInt("DoubleCoinsPickup" + j.ToString() + "UpgradeAmount", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("DoubleCoinsPickup" + j.ToString() + "UpgradeAmount", 5000);
                    }
                }
            }




            if (!PlayerPrefs.HasKey("CurrentDrone"))
            {
                PlayerPrefs.SetInt("CurrentDrone", 0);
            }

            // None of the ten drones starts owned, unlike the first weapon and armor tiers. Drone
            // j costs 1000 * j, so drone 3 costs 3000, and each drone's UD key gets the same value
            // of 500. CurrentDrone above starts at 0.
            for (int j = 1; j <= 10; j++)
            {
                if (!PlayerPrefs.HasKey("DroneNumber" + j.ToString() + "Upgraded"))
                {
                    PlayerPrefs.SetString("DroneNumber" + j.ToString() + "Upgraded", "No");
                }

                if (!PlayerPrefs.HasKey("Drone" + j.ToString() + "UpgradeAmount"))
                {
                    PlayerPrefs.SetInt("Drone" + j.ToString() + "UpgradeAmount", 1000 * j);
                }
                if (!PlayerPrefs.HasKey("UD" + j.ToString() + "upgradeDrone"))
                {
                    PlayerPrefs.SetInt("UD" + j.ToString() + "upgradeDrone", 500);
                }
            }




            if (!PlayerPrefs.HasKey("CurrentCar"))
            {
                PlayerPrefs.SetInt("CurrentCar", 0);
            }
            // There are eight cars. Car 1 starts selected and gets no price key. Cars 2 to 8 start
            // as No and cost 200 * i, so car 2 costs 400 and car 8 costs 1600. CurrentCar starts
            // at 0, while the car keys are numbered from 1.
            for (int i = 1; i <= 8; i++)
            {
                if (i == 1)
                {
                    if (!PlayerPrefs.HasKey("CarNumber" + i.ToString() + "Selected"))
                    {
                        PlayerPrefs.SetString("CarNumber" + i.ToString() + "Selected", "Yes");
                    }
                }
                else
                {
                    if (!PlayerPrefs.HasKey("CarNumber" + i.ToString() + "Selected"))
                    {
                        PlayerPrefs.SetString("CarNumber" + i.ToString() + "Selected", "No");
                    }
                    if (!PlayerPrefs.HasKey("Car" + i.ToString() + "UpgradedAmount"))
                    {
                        PlayerPrefs.SetInt("Car" + i.ToString() + "UpgradedAmount", 200 * i);
                    }
                }

            }
            if (!PlayerPrefs.HasKey("CurrentSideWeaponShow"))
            {
                PlayerPrefs.SetInt("CurrentSideWeaponShow", 0);
            }


        }
    }

    public void PlayBgMusic()
    {
        // Each call looks up the AudioSource on this GameObject, so one must be attached for the
        // clip to be set and played.
        if (CurrentRoad == 1)
        {
            GetComponent<AudioSource>().clip = AsphaltBgMusic;
        }
        else if (CurrentRoad == 2)
        {
            GetComponent<AudioSource>().clip = OffroadBgMusic;
        }
        else if (CurrentRoad == 3)
        {
            GetComponent<AudioSource>().clip = SnowBgMusic;
        }

        // Play restarts the assigned clip from its beginning, even if it is already playing. If no
        // clip was ever set, nothing is heard.
        GetComponent<AudioSource>().Play();
    }

    public void StopBgMusic()
    {
        // Stop leaves the clip assigned, so a later PlayBgMusic call with an unmatched road
        // replays that same track from its start.
        GetComponent<AudioSource>().Stop();
    }
}
