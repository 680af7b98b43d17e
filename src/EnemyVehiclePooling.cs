/*
 * Keeps a fixed pool of enemy vehicles for four road lanes and recycles them instead of creating
 * new ones. Awake clones every LaneData prefab once per lane, parks each clone at its lane's spawn
 * point and hides it, then either starts the tutorial conversation or starts the opening spawn
 * sequence. InsVehicle picks a vehicle for a lane, capped by the saved level and the distance
 * covered, and DestroyVehicle hides it and then either respawns in that lane or announces a boss
 * and enables it later. The per-lane CurrentVehicle indices are shared by both methods, so each
 * hide targets the vehicle last shown in that lane. SpeedingUp and SpeedingNormal set
 * GameManager.BoostIsOn, which DestroyVehicle reads, and pass the boost state to every pooled
 * vehicle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyVehiclePooling : MonoBehaviour
{
    /// <summary>
    /// Vehicle prefabs in tier order: entry i is tier i+1 in InsVehicle. Tiers go up to 4, so
    /// spawning at the highest caps needs at least four entries here.
    /// </summary>
    public GameObject[] LaneData;

    /// <summary>
    /// Parallel pools, one per lane, each holding one clone of every LaneData entry in the same
    /// order. Lane 1 spawns at x -4.1, lane 2 at -1.35, lane 3 at 1.35 and lane 4 at 4.1, all at y
    /// 15.
    /// </summary>
    private List<GameObject> Lane1List;
    private List<GameObject> Lane2List;
    private List<GameObject> Lane3List;
    private List<GameObject> Lane4List;

    private PlayUi playui;
    private Convo con;

    /// <summary>
    /// Set by the first DestroyVehicle call on a level divisible by 3. While it stays true, later
    /// destroys skip the step that can mark the boss active.
    /// </summary>
    [HideInInspector]
    public bool IsBigEnemyActivated;

    /// <summary>
    /// 1-based index, into the matching lane list, of the vehicle last activated in that lane. It
    /// stays 0 until InsVehicle first runs for the lane, so DestroyVehicle must not be called for a
    /// lane before that.
    /// </summary>
    private int L1CurrentVehicle;
    private int L2CurrentVehicle;
    private int L3CurrentVehicle;
    private int L4CurrentVehicle;

    /// <summary>
    /// Static access point, assigned in Awake; if several instances wake, the last one to do so is
    /// kept.
    /// </summary>
    public static EnemyVehiclePooling instance;

    /// <summary>
    /// Boss objects that ActiveBigEnemy enables according to the saved CurrentBigEnemy value.
    /// </summary>
    public GameObject BigEnemyTank1;
    public GameObject BigEnemyTank2;
    public GameObject BigEnemyHeli;
    public GameObject BigEnemyVan;

    private void Awake()
    {
        instance = this;
        // PlayUi supplies the distance covered and the boss warning UI used throughout this class,
        // so it must exist in the scene when this Awake runs.
        playui = (PlayUi) FindObjectOfType(typeof(PlayUi));
        con = (Convo) FindObjectOfType(typeof(Convo));

        Lane1List = new List<GameObject>();

        Lane2List = new List<GameObject>();

        Lane3List = new List<GameObject>();

        Lane4List = new List<GameObject>();

        // Each clone is placed and reset at its lane's spawn point before it is hidden, so it
        // starts at that point the first time InsVehicle shows it.
        for (int i = 0; i < LaneData.Length; i++)
        {
            GameObject myvehicle = Instantiate(LaneData[i]);
            myvehicle.transform.position = new Vector2(-4.1f, 15f);
            myvehicle.GetComponent<EnemyVehicle>().ResetMe(-4.1f, 15f);
            myvehicle.SetActive(false);
            Lane1List.Add(myvehicle);
        }

        for (int i = 0; i < LaneData.Length; i++)
        {
            GameObject myvehicle = Instantiate(LaneData[i]);
            myvehicle.transform.position = new Vector2(-1.35f, 15f);
            myvehicle.GetComponent<EnemyVehicle>().ResetMe(-1.35f, 15f);
            myvehicle.SetActive(false);
            Lane2List.Add(myvehicle);
        }

        for (int i = 0; i < LaneData.Length; i++)
        {
            GameObject myvehicle = Instantiate(LaneData[i]);
            myvehicle.transform.position = new Vector2(1.35f, 15f);
            myvehicle.GetComponent<EnemyVehicle>().ResetMe(1.35f, 15f);
            myvehicle.SetActive(false);
            Lane3List.Add(myvehicle);
        }

        for (int i = 0; i < LaneData.Length; i++)
        {
            GameObject myvehicle = Instantiate(LaneData[i]);
            myvehicle.transform.position = new Vector2(4.1f, 15f);
            myvehicle.GetComponent<EnemyVehicle>().ResetMe(4.1f, 15f);
            myvehicle.SetActive(false);
            Lane4List.Add(myvehicle);
        }

        // After cloning, the LaneData entries are passed to Destroy; from here on the class uses
        // only the clones held in the lane lists.
        for (int i = 0; i < LaneData.Length; i++)
        {
            Destroy(LaneData[i]);
        }

        // The comparison is exact, so only the value Yes runs the tutorial conversation on PlayUi.
        // Any other value starts the normal spawn sequence.
        if (PlayerPrefs.GetString("IsPlayTutorial").Equals("Yes"))
        {
            playui.StartCoroutine("OnFirstPlayConvo");
        }
        else
        {
            StartCoroutine("startinsvehicle");
        }
    }

    /// <summary>
    /// Opening sequence: fills all four lanes once, in a randomly chosen order.
    /// </summary>
    public IEnumerator startinsvehicle()
    {
        int[] RandomLaneNumberForStart = new int[4];

        // Random.value is split into four quarters, and each quarter picks a fixed lane order. For
        // example, 0.6 falls in the third branch and gives lanes 1, 3, 4, 2.
        float ran = UnityEngine.Random.value;

        if (ran <= 0.25f)
        {
            RandomLaneNumberForStart[0] = 4;
            RandomLaneNumberForStart[1] = 2;
            RandomLaneNumberForStart[2] = 3;
            RandomLaneNumberForStart[3] = 1;
        }
        else if (ran <= 0.5f)
        {
            RandomLaneNumberForStart[0] = 1;
            RandomLaneNumberForStart[1] = 2;
            RandomLaneNumberForStart[2] = 4;
            RandomLaneNumberForStart[3] = 3;
        }
        else if (ran <= 0.75f)
        {
            RandomLaneNumberForStart[0] = 1;
            RandomLaneNumberForStart[1] = 3;
            RandomLaneNumberForStart[2] = 4;
            RandomLaneNumberForStart[3] = 2;
        }
        else
        {
            RandomLaneNumberForStart[0] = 2;
            RandomLaneNumberForStart[1] = 1;
            RandomLaneNumberForStart[2] = 3;
            RandomLaneNumberForStart[3] = 4;

        }


        // Spawns one vehicle per lane, one second apart, so the last lane fills four seconds after
        // the start. Later spawns in this class come from DestroyVehicle.
        for (int i = 0; i < RandomLaneNumberForStart.Length; i++)
        {
            yield return new WaitForSeconds(1f);

            InsVehicle(RandomLaneNumberForStart[i]);
        }
        

    }
    /// <summary>
    /// First stores a tier cap in the lane's CurrentVehicle field, then replaces it with a random
    /// tier up to that cap. Finally it shows that pooled vehicle and resets it at the lane's spawn
    /// point.
    /// </summary>
    private void InsVehicle(int lanenumber)
    {
        // Each level band sets the highest tier allowed. Levels 1-3 allow 1 up to 1000 distance
        // and 2 beyond, 4-6 allow 2 then 3, and 7-9 allow 3 then 4. Any other level allows 4,
        // including the 0 that GetInt returns for a missing key. The branches above and below 2000
        // give the same value.
        if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3)
        {
            if(playui.RunTimeDistanceCover() <= 1000f)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 1;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 1;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 1;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 1;
                }
            }
            else if (playui.RunTimeDistanceCover() <= 2000f)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 2;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 2;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 2;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 2;
                }
            }
            else
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 2;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 2;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 2;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 2;
                }
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6)
        {
            if (playui.RunTimeDistanceCover() <= 1000f)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 2;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 2;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 2;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 2;
                }
            }
            else if (playui.RunTimeDistanceCover() <= 2000f)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 3;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 3;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 3;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 3;
                }
            }
            else
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 3;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 3;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 3;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 3;
                }
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 9)
        {
            if (playui.RunTimeDistanceCover() <= 1000f)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 3;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 3;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 3;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 3;
                }
            }
            else if (playui.RunTimeDistanceCover() <= 2000f)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 4;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 4;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 4;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 4;
                }
            }
            else
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 4;

                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 4;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 4;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 4;
                }
            }
        }
        else
        {
            if (lanenumber == 1)
            {
                L1CurrentVehicle = 4;

            }
            else if (lanenumber == 2)
            {
                L2CurrentVehicle = 4;
            }
            else if (lanenumber == 3)
            {
                L3CurrentVehicle = 4;
            }
            else if (lanenumber == 4)
            {
                L4CurrentVehicle = 4;
            }
        }

        // With int arguments, Random.Range excludes its upper bound, so this picks uniformly from
        // 1 to the cap. With a cap of 3, the result is 1, 2 or 3, and it stays in the field for
        // DestroyVehicle.
        if (lanenumber == 1)
        {
            L1CurrentVehicle = Random.Range(1, L1CurrentVehicle + 1);

        }
        else if (lanenumber == 2)
        {
            L2CurrentVehicle=Random.Range(1,L2CurrentVehicle+1);
        }
        else if (lanenumber == 3)
        {
            L3CurrentVehicle = Random.Range(1, L3CurrentVehicle + 1);
        }
        else if (lanenumber == 4)
        {
            L4CurrentVehicle = Random.Range(1, L4CurrentVehicle + 1);
        }

        // Calling ResetMe on activation moves a recycled vehicle back to its lane's spawn point. A
        // lane number outside 1-4 changes nothing here or above.
        if (lanenumber == 1)
        {
            Lane1List[L1CurrentVehicle - 1].SetActive(true);
            Lane1List[L1CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(-4.1f, 15f);

        }
        else if (lanenumber == 2)
        {
            Lane2List[L2CurrentVehicle - 1].SetActive(true);
            Lane2List[L2CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(-1.35f, 15f);
        }
        else if (lanenumber == 3)
        {
            Lane3List[L3CurrentVehicle - 1].SetActive(true);
            Lane3List[L3CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(1.35f, 15f);
        }
        else if (lanenumber == 4)
        {
            Lane4List[L4CurrentVehicle - 1].SetActive(true);
            Lane4List[L4CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(4.1f, 15f);
        }


    }

    /// <summary>
    /// Hides the lane's current vehicle and updates the boss markers in PlayerPrefs. It then either
    /// refills the lane through InsVehicle or starts the boss warning and leaves the lane empty.
    /// </summary>
    public void DestroyVehicle(int lanenumber)
    {
        if (lanenumber == 1)
        {
            Lane1List[L1CurrentVehicle - 1].SetActive(false);
        }
        else if (lanenumber == 2)
        {
            Lane2List[L2CurrentVehicle - 1].SetActive(false);
        }
        else if (lanenumber == 3)
        {
            Lane3List[L3CurrentVehicle - 1].SetActive(false);
        }
        else if (lanenumber == 4)
        {
            Lane4List[L4CurrentVehicle - 1].SetActive(false);
        }

        // Levels divisible by 3 are boss levels. On the first destroy there, the boss is marked
        // active only if it is neither destroyed nor already active. Other levels reset the
        // destroyed marker to No, which the check below requires before a later boss level can
        // activate a boss.
        if (PlayerPrefs.GetInt("Level") % 3 == 0)
        {
            if (!IsBigEnemyActivated)
            {
                IsBigEnemyActivated = true;

                if (PlayerPrefs.GetString("IsBigEnemyDestroyed").Equals("No") && PlayerPrefs.GetString("IsEnemyActive").Equals("No"))
                {
                    PlayerPrefs.SetString("IsEnemyActive", "Yes");
                }
                
            }
        }
        else
        {
            PlayerPrefs.SetString("IsBigEnemyDestroyed", "No");
        }

        
        // Respawns in the same lane while the distance is at most 1000, the boss is marked
        // destroyed, or IsEnemyActive is No. Example: level 6, distance 1500, both markers No. The
        // block above sets IsEnemyActive to Yes, so this test fails and the boss path runs.
        if(playui.RunTimeDistanceCover() <= 1000f || PlayerPrefs.GetString("IsBigEnemyDestroyed").Equals("Yes") || PlayerPrefs.GetString("IsEnemyActive").Equals("No"))
        {
            InsVehicle(lanenumber);
        }
        else
        {
            // While boost is on, the boss is held back and the lane keeps respawning.
            if (!GameManager.BoostIsOn)
            {
                if (PlayerPrefs.GetString("IsEnemyActive").Equals("Yes"))
                {
                    // The warning object also acts as a guard. Once it is shown, later destroys
                    // reach neither this block nor a respawn, so each lane stays empty after its
                    // vehicle is destroyed.
                    if (!playui.IncomingDanger.activeInHierarchy)
                    {
                        // ActiveBigEnemy runs three seconds later and checks activeInHierarchy
                        // itself, so scheduling it while the boss is already up enables nothing
                        // more.
                        Invoke("ActiveBigEnemy", 3f);

                        // The icon and BOSS text are set only when the chosen boss is not yet
                        // active. The saved value Helicopter maps to the icon key Heli.
                        if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Tank1"))
                        {
                            if (!BigEnemyTank1.activeInHierarchy)
                            {
                                  OnBigEnemyImage("Tank1");
                                playui.IncomingDangerEnemyLevelText.text = "BOSS ";
                                playui.IncomingDanger.SetActive(true);
                            }
                        }
                        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Tank2"))
                        {
                            if (!BigEnemyTank2.activeInHierarchy)
                            {                              
                                OnBigEnemyImage("Tank2");
                                playui.IncomingDangerEnemyLevelText.text = "BOSS ";
                                playui.IncomingDanger.SetActive(true);
                            }

                        }
                        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Helicopter"))
                        {
                            if (!BigEnemyHeli.activeInHierarchy)
                            {
                                OnBigEnemyImage("Heli");
                                playui.IncomingDangerEnemyLevelText.text = "BOSS ";
                                playui.IncomingDanger.SetActive(true);
                            }

                        }
                        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Van"))
                        {
                            if (!BigEnemyVan.activeInHierarchy)
                            {
                                OnBigEnemyImage("Van");
                                playui.IncomingDangerEnemyLevelText.text = "BOSS ";
                                playui.IncomingDanger.SetActive(true);
                            }
                        }
                        // Stops distance counting and hides the distance and coin display whether
                        // or not CurrentBigEnemy matched one of the four names.
                        playui.StopCountingDistance = true;
                        playui.DistanceCoverText.enabled = false;
                        playui.PlayCoinImageObj.SetActive(false);
                    }
                    
                }
            }
            else
            {
                InsVehicle(lanenumber);
            }
        }

    }

    /// <summary>
    /// Enables the boss object named by CurrentBigEnemy if it is not already active. An
    /// unrecognised name enables nothing.
    /// </summary>
    private void ActiveBigEnemy()
    {
        if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Tank1"))
        {
            if (!BigEnemyTank1.activeInHierarchy)
            {
                BigEnemyTank1.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Tank2"))
        {
            if (!BigEnemyTank2.activeInHierarchy)
            {
                BigEnemyTank2.SetActive(true);
            }

        }
        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Helicopter"))
        {
            if (!BigEnemyHeli.activeInHierarchy)
            {
                BigEnemyHeli.SetActive(true);
            }

        }
        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Van"))
        {
            if (!BigEnemyVan.activeInHierarchy)
            {
                BigEnemyVan.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows exactly one of the four boss icons on PlayUi and hides the other three. An
    /// unrecognised name leaves all four as they were.
    /// </summary>
    private void OnBigEnemyImage(string bigenemy)
    {
        if(bigenemy.Equals("Tank1"))
        {
            playui.Tank1.SetActive(true);
            playui.Tank2.SetActive(false);
            playui.Heli.SetActive(false);
            playui.Van.SetActive(false);
        }
        else if(bigenemy.Equals("Tank2"))
        {
            playui.Tank1.SetActive(false);
            playui.Tank2.SetActive(true);
            playui.Heli.SetActive(false);
            playui.Van.SetActive(false);
        }
        else if(bigenemy.Equals("Heli"))
        {
            playui.Tank1.SetActive(false);
            playui.Tank2.SetActive(false);
            playui.Heli.SetActive(true);
            playui.Van.SetActive(false);
        }
        else if(bigenemy.Equals("Van"))
        {
            playui.Tank1.SetActive(false);
            playui.Tank2.SetActive(false);
            playui.Heli.SetActive(false);
            playui.Van.SetActive(true);
        }

    }


    /// <summary>
    /// Sets the boost flag read by DestroyVehicle and calls Boosting on every pooled vehicle,
    /// hidden ones included.
    /// </summary>
    public void SpeedingUp()
    {
        GameManager.BoostIsOn = true;

        foreach (GameObject item in Lane1List)
        {
            item.GetComponent<EnemyVehicle>().Boosting();
        }

        foreach (GameObject item in Lane2List)
        {
            item.GetComponent<EnemyVehicle>().Boosting();
        }

        foreach (GameObject item in Lane3List)
        {
            item.GetComponent<EnemyVehicle>().Boosting();
        }

        foreach (GameObject item in Lane4List)
        {
            item.GetComponent<EnemyVehicle>().Boosting();
        }

    }

    /// <summary>
    /// Clears the boost flag and calls NotBoosting on every pooled vehicle, passing the same lane
    /// spawn coordinates used in Awake and InsVehicle.
    /// </summary>
    public void SpeedingNormal()
    {
        GameManager.BoostIsOn = false;

        foreach (GameObject item in Lane1List)
        {
            item.GetComponent<EnemyVehicle>().NotBoosting(-4.1f,15f);
        }

        foreach (GameObject item in Lane2List)
        {
            item.GetComponent<EnemyVehicle>().NotBoosting(-1.35f, 15f);
        }

        foreach (GameObject item in Lane3List)
        {
            item.GetComponent<EnemyVehicle>().NotBoosting(1.35f, 15f);
        }

        foreach (GameObject item in Lane4List)
        {
            item.GetComponent<EnemyVehicle>().NotBoosting(4.1f, 15f);
        }
    }
}
