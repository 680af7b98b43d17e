/*
 * Drops missiles onto the player's x position at intervals that shorten as the distance covered,
 * read from PlayUi, grows. Start finds PlayUi and the Player-tagged object, and starts the
 * FireMissile loop only when the tutorial flag reads "No". Each cycle waits, then shows a warning
 * that follows the player before spawning a line marker and the missile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class MissileShooting : MonoBehaviour
{
    GameObject Player;

    PlayUi playui;
    int MissileFireRate = 10;

    // Start is called before the first frame update
    void Start()
    {
        playui = (PlayUi)FindObjectOfType(typeof(PlayUi));

        if (PlayerPrefs.GetString("IsPlayTutorial").Equals("No")) 
        {
            // The loop's first action is a wait, so Player, assigned below, is set before the
            // coroutine reads it.
            StartCoroutine("FireMissile");
        }

        int MyCar = PlayerPrefs.GetInt("CurrentCar");

        Player = GameObject.FindGameObjectWithTag("Player");

    }

    IEnumerator FireMissile()
    {
        while (true)
        {
            if (playui.RunTimeDistanceCover() <= 1000f)
            {
                // With MissileFireRate at 10, the waits are 8, 7, 6, 5 and 4 seconds for distances
                // up to 1000, 1500, 2000, 2500 and beyond.
                yield return new WaitForSeconds(MissileFireRate - 2);
            }
            else if (playui.RunTimeDistanceCover() <= 1500f)
            {
                yield return new WaitForSeconds(MissileFireRate - 1 - 2);
            }
            else if (playui.RunTimeDistanceCover() <= 2000f)
            {
                yield return new WaitForSeconds(MissileFireRate - 2 - 2);
            }
            else if (playui.RunTimeDistanceCover() <= 2500f)
            {
                yield return new WaitForSeconds(MissileFireRate - 3-2);
            }
            else
            {
                yield return new WaitForSeconds(MissileFireRate - 4 - 2);
            }

            // This is checked after the wait, so a boost skips only this cycle's missile, and the
            // loop goes straight into the next wait.
            if (!GameManager.BoostIsOn)
            {
                GameObject warning;
                warning = (GameObject)Instantiate(Resources.Load("MissileWarning"), new Vector3(Player.transform.position.x, 7, 0), Quaternion.Euler(0, 0, 0));

                float followplayer = 1;
                // Steps of 0.1 down from 1 give about ten 0.05 s pauses, roughly half a second of
                // the warning tracking the player.
                while (followplayer >= 0)
                {
                    yield return new WaitForSeconds(0.05f);
                    warning.transform.position = new Vector3(Player.transform.position.x, 7, 0);
                    followplayer -= 0.1f;
                }
                warning.transform.position = new Vector3(Player.transform.position.x, 7, 0);

                Instantiate(Resources.Load("MissileLine"), new Vector3(Player.transform.position.x, 0, 0), Quaternion.Euler(0, 0, 0));
                Instantiate(Resources.Load("Missile"), new Vector3(Player.transform.position.x, 15, 0), Quaternion.Euler(0, 0, 0));

                Destroy(warning);
            }
        }
    }
}
