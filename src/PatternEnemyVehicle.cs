/*
 * Runs one enemy vehicle in a 2D shooter: on Start it reads saved upgrade levels from PlayerPrefs
 * to set damage per regular bullet and the health ceiling, then fires an EnemyFire prefab every
 * three seconds. Trigger contacts drive everything else: tagged player bullets, drone bullets and
 * boosts cut its health and refresh a child fill bar, while touching the player costs the player
 * health and destroys the vehicle at once. When health reaches zero it hides itself, stops firing,
 * spawns an explosion and score popup, rolls one random drop, asks the MovingEnemy to run
 * enemyInst, and reports the kill score to PlayUi.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PatternEnemyVehicle : MonoBehaviour
{
    /// <summary>
    /// Child UI image used as a health bar; hidden until the first hit, then its fill shows
    /// bulletshits over DestroyMeAfterBullets.
    /// </summary>
    private Image VehicleLifefillimage;
    private Rigidbody2D rb;
    private SpriteRenderer spriterenderer;
    private PolygonCollider2D polygonCollider2d;
    /// <summary>
    /// Remaining health; each damaging branch subtracts from it, and a value at or below zero
    /// triggers the kill sequence.
    /// </summary>
    private float bulletshits;
    /// <summary>
    /// Health taken per regular bullet, chosen in Start from the weapon upgrade level.
    /// </summary>
    private float Detucted;
    private PlayUi playui;
    public Sprite fire;
    private MovingEnemy me;
    private int CurrentBullet;
    public int KillScoreOfThis = 20;
    /// <summary>
    /// Health ceiling and fill bar divisor; Start raises it by the upgrade level for levels 2 to
    /// 10.
    /// </summary>
    public float DestroyMeAfterBullets = 10;

    private float speed = -5f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // FindObjectOfType returns the first active PlayUi or MovingEnemy in the scene; both are
        // dereferenced on every kill, so a scene without them throws there.
        playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
        me = (MovingEnemy)FindObjectOfType(typeof(MovingEnemy));
        spriterenderer = GetComponent<SpriteRenderer>();
        polygonCollider2d = GetComponent<PolygonCollider2D>();
        VehicleLifefillimage = GetComponentInChildren<Image>();
        bulletshits = DestroyMeAfterBullets;
        if (VehicleLifefillimage == null)
        {
            VehicleLifefillimage = GetComponentInChildren<Image>();
        }

        // The bar starts hidden and full; the first damaging hit turns it on.
        VehicleLifefillimage.enabled = false;
        VehicleLifefillimage.fillAmount = 1;
        // The stored upgrade level is shifted down by one; if the key was never saved GetInt
        // returns 0, giving -1, which matches no branch below, so Detucted stays 0 and the ceiling
        // is unchanged.
        CurrentBullet = PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1;
        // Calls shoot after 3 seconds and then every 3 seconds until a kill path calls
        // CancelInvoke("shoot"); the method is found by name, so renaming shoot stops the firing
        // without an error at compile time.
        InvokeRepeating("shoot", 3f, 3f);

        // Damage cycles through 1.5, 2 and 2.5 every three levels: level 5 gives 1.5 and level 10
        // gives 2.5, while level 1 gives 1.
        if (CurrentBullet == 1)
        {
            Detucted = 1f;
        }
        else if (CurrentBullet == 2 || CurrentBullet == 5 || CurrentBullet == 8)
        {
            Detucted = 1.5f;
        }
        else if (CurrentBullet == 3 || CurrentBullet == 6 || CurrentBullet == 9)
        {
            Detucted = 2f;
        }
        else if (CurrentBullet == 4 || CurrentBullet == 7 || CurrentBullet == 10)
        {
            Detucted = 2.5f;
        }

        // Each level from 2 to 10 adds its own number to the ceiling, so level 4 turns the default
        // 10 into 14; levels -1, 0 and 1 add nothing.
        if (CurrentBullet == 2)
        {
            DestroyMeAfterBullets += 2;
        }
        else if (CurrentBullet == 3)
        {
            DestroyMeAfterBullets += 3;
        }
        else if (CurrentBullet == 4)
        {
            DestroyMeAfterBullets += 4;
        }
        else if (CurrentBullet == 5)
        {
            DestroyMeAfterBullets += 5;
        }
        else if (CurrentBullet == 6)
        {
            DestroyMeAfterBullets += 6;
        }
        else if (CurrentBullet == 7)
        {
            DestroyMeAfterBullets += 7;
        }
        else if (CurrentBullet == 8)
        {
            DestroyMeAfterBullets += 8;
        }
        else if (CurrentBullet == 9)
        {
            DestroyMeAfterBullets += 9;
        }
        else if (CurrentBullet == 10)
        {
            DestroyMeAfterBullets += 10;
        }
    }

    void shoot()
    {
        // Resources.Load finds the prefab by name under a Resources folder; the bullet is then
        // moved to one unit below this vehicle.
        GameObject bullet = (GameObject)Instantiate(Resources.Load("EnemyFire"));
        bullet.transform.position = new Vector2(transform.position.x, transform.position.y - 1.0f);
    }

    /// <summary>
    /// Only the first matching tag's branch runs, so each contact has a single effect.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("RBullet"))
        {
            // The bullet goes back to the shared pool rather than being destroyed, before damage
            // is applied.
            BulletPooling.instance.DestroyRegulerBulletToPooled(other.gameObject);
            if (!VehicleLifefillimage.enabled)
            {
                VehicleLifefillimage.enabled = true;
            }

            // Subtracts Detucted once per regular bullet; with Detucted 2 and health 10, five hits
            // reach zero.
            if (other.CompareTag("RBullet"))
            {
                bulletshits -= Detucted;
            }
            else if (other.CompareTag("MBullet"))
            {
                bulletshits -= 5;
            }


            // Fill is the remaining fraction, so 6 of 12 gives 0.5; Image.fillAmount clamps to
            // 0..1, so negative health shows an empty bar.
            VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;
            // The object is kept alive with sprite and collider off, so the coin coroutine can run
            // on it. With the collider off, no further triggers can count a second kill, and its
            // firing stops.
            if (bulletshits <= 0)
            {
                spriterenderer.enabled = false;
                polygonCollider2d.enabled = false;
                CancelInvoke("shoot");
                // Explosion and score popup are placed at the vehicle's position with no rotation.
                Instantiate(Resources.Load("Explosion2"), transform.position, Quaternion.Euler(0, 0, 0));
                GameObject score = (GameObject)Instantiate(Resources.Load("ScoreCanvas"), transform.position, Quaternion.Euler(0, 0, 0));
                // With the doubled-score mode on, the popup is red and shows 2X over twice the
                // score, so 20 shows as 40; otherwise it is yellow with the plain score.
                // UpdateKillScore below still receives the undoubled value.
                if (!playui.TwoXIsOn)
                {
                    score.GetComponentInChildren<Text>().color = Color.yellow;
                    score.GetComponentInChildren<Text>().text = KillScoreOfThis.ToString();
                }
                else
                {
                    score.GetComponentInChildren<Text>().color = Color.red;
                    score.GetComponentInChildren<Text>().text = "2X" + "\n" + (KillScoreOfThis + KillScoreOfThis).ToString();
                }

                // One roll picks a single drop: Random.value lies in 0..1, so coins come up 88% of
                // the time, DoubleBulletP and MagnetP 2% each, TwoX and HealthP 3% each, and
                // BoostP the last 2%.
                float x = Random.value;
                if (x <= 0.88f)
                {
                    // StartCoroutine fails on an inactive object, hence the check; the coroutine
                    // is stopped and restarted by name, which must match the method.
                    if (gameObject.activeInHierarchy)
                    {
                        StopCoroutine("GenerateCoins");
                        StartCoroutine("GenerateCoins");
                    }
                }
                else if (x <= 0.90f)
                {
                    Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                }
                else if (x <= 0.92f)
                {
                    Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                }
                else if (x <= 0.95f)
                {
                    Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                }
                else if (x <= 0.98f)
                {
                    Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                }
                else
                {
                    Instantiate(Resources.Load("BoostP"), transform.position, transform.rotation);
                }
                // Runs enemyInst on the MovingEnemy found in Start, so that coroutine lives on
                // that object rather than on this wreck.
                me.StartCoroutine("enemyInst");
                playui.UpdateKillScore(KillScoreOfThis);
            }
        }
        else if (other.CompareTag("Player"))
        {
            // Touching the player costs the player 10 health and removes the vehicle at once, with
            // no explosion, score or drop.
            playui.UpdateHealth(10);
            Destroy(gameObject);
        }
        else if (other.CompareTag("MBullet"))
        {
            BulletPooling.instance.DestroyMachineGunBulletToPooled(other.gameObject);
            if (!VehicleLifefillimage.enabled)
            {
                VehicleLifefillimage.enabled = true;
            }

            // A machine-gun bullet takes a flat 10, so with the default starting health of 10 one
            // bullet is enough.
            bulletshits -= 10;
            VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;
            if (bulletshits <= 0)
            {
                spriterenderer.enabled = false;
                polygonCollider2d.enabled = false;
                CancelInvoke("shoot");
                Instantiate(Resources.Load("Explosion2"), transform.position, Quaternion.Euler(0, 0, 0));
                GameObject score = (GameObject)Instantiate(Resources.Load("ScoreCanvas"), transform.position, Quaternion.Euler(0, 0, 0));
                // This path and the drone path set only the popup text, with no 2X colour or
                // doubled number.
                score.GetComponentInChildren<Text>().text = KillScoreOfThis.ToString();

                float x = Random.value;
                if (x <= 0.88f)
                {
                    if (gameObject.activeInHierarchy)
                    {
                        StopCoroutine("GenerateCoins");
                        StartCoroutine("GenerateCoins");
                    }
                }
                else if (x <= 0.90f)
                {
                    Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                }
                else if (x <= 0.92f)
                {
                    Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                }
                else if (x <= 0.95f)
                {
                    Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                }
                else if (x <= 0.98f)
                {
                    Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                }
                else
                {
                    Instantiate(Resources.Load("BoostP"), transform.position, transform.rotation);
                }
                me.StartCoroutine("enemyInst");
                playui.UpdateKillScore(KillScoreOfThis);
            }
        }
        else if (other.CompareTag("DBullet"))
        {
            BulletPooling.instance.DestroyDroneBulletToPooled(other.gameObject);
            if (!VehicleLifefillimage.enabled)
            {
                VehicleLifefillimage.enabled = true;
            }

            // Drone damage rises by one for each pair of drone levels: 1-2 take 2, 3-4 take 3, up
            // to 9-10 taking 6; any other stored value does no damage but still shows the bar.
            if (PlayerPrefs.GetInt("CurrentDrone") == 1 || PlayerPrefs.GetInt("CurrentDrone") == 2)
            {
                bulletshits -= 2f;
            }
            else if (PlayerPrefs.GetInt("CurrentDrone") == 3 || PlayerPrefs.GetInt("CurrentDrone") == 4)
            {
                bulletshits -= 3f;
            }
            else if (PlayerPrefs.GetInt("CurrentDrone") == 5 || PlayerPrefs.GetInt("CurrentDrone") == 6)
            {
                bulletshits -= 4f;
            }
            else if (PlayerPrefs.GetInt("CurrentDrone") == 7 || PlayerPrefs.GetInt("CurrentDrone") == 8)
            {
                bulletshits -= 5f;
            }
            else if (PlayerPrefs.GetInt("CurrentDrone") == 9 || PlayerPrefs.GetInt("CurrentDrone") == 10)
            {
                bulletshits -= 6f;
            }

            VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;
            if (bulletshits <= 0)
            {
                spriterenderer.enabled = false;
                polygonCollider2d.enabled = false;
                CancelInvoke("shoot");
                Instantiate(Resources.Load("Explosion2"), transform.position, Quaternion.Euler(0, 0, 0));
                GameObject score = (GameObject)Instantiate(Resources.Load("ScoreCanvas"), transform.position, Quaternion.Euler(0, 0, 0));
                score.GetComponentInChildren<Text>().text = KillScoreOfThis.ToString();

                float x = Random.value;
                if (x <= 0.88f)
                {
                    if (gameObject.activeInHierarchy)
                    {
                        StopCoroutine("GenerateCoins");
                        StartCoroutine("GenerateCoins");
                    }
                }
                else if (x <= 0.90f)
                {
                    Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                }
                else if (x <= 0.92f)
                {
                    Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                }
                else if (x <= 0.95f)
                {
                    Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                }
                else if (x <= 0.98f)
                {
                    Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                }
                else
                {
                    Instantiate(Resources.Load("BoostP"), transform.position, transform.rotation);
                }
                me.StartCoroutine("enemyInst");
                playui.UpdateKillScore(KillScoreOfThis);
            }
        }
        else if (other.CompareTag("Boost"))
        {
            // A boost kills outright whatever the remaining health; the boost object itself is
            // left untouched.
            if (!VehicleLifefillimage.enabled)
            {
                VehicleLifefillimage.enabled = true;
            }

            bulletshits = 0;
            VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;
            spriterenderer.enabled = false;
            polygonCollider2d.enabled = false;
            CancelInvoke("shoot");
            Instantiate(Resources.Load("Explosion2"), transform.position, Quaternion.Euler(0, 0, 0));
            GameObject score = (GameObject)Instantiate(Resources.Load("ScoreCanvas"), transform.position, Quaternion.Euler(0, 0, 0));
            if (!playui.TwoXIsOn)
            {
                score.GetComponentInChildren<Text>().color = Color.yellow;
                score.GetComponentInChildren<Text>().text = KillScoreOfThis.ToString();
            }
            else
            {
                score.GetComponentInChildren<Text>().color = Color.red;
                score.GetComponentInChildren<Text>().text = "2X" + "\n" + (KillScoreOfThis + KillScoreOfThis).ToString();
            }

            float x = Random.value;
            // This roll has no BoostP outcome: coins 88%, then DoubleBulletP, MagnetP, TwoX and
            // HealthP at 3% each.
            if (x <= 0.88f)
            {
                if (gameObject.activeInHierarchy)
                {
                    StopCoroutine("GenerateCoins");
                    StartCoroutine("GenerateCoins");
                }
            }
            else if (x <= 0.91f)
            {
                Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
            }
            else if (x <= 0.94f)
            {
                Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
            }
            else if (x <= 0.97f)
            {
                Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
            }
            else
            {
                Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
            }
            me.StartCoroutine("enemyInst");
            playui.UpdateKillScore(KillScoreOfThis);
        }
    }


    /// <summary>
    /// Spawns ten NCoinP coins at random points within 0.7 units of the vehicle on each axis, all
    /// in the first step; yield break then ends the coroutine, so nothing is spread over frames.
    /// </summary>
    IEnumerator GenerateCoins() //Instantiate Coins Very Close To Each Other
    {
        for (int i = 1; i <= 10; i++)
        {
            Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x - 0.7f, transform.position.x + 0.7f), Random.Range(transform.position.y - 0.7f, transform.position.y + 0.7f)), transform.rotation);
        }
        yield break;
    }
}
