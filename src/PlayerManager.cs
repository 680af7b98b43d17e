/*
 * Sets up the player's car and handles everything that touches it. Awake turns on weapon and armor
 * objects and picks the paint sprite from saved PlayerPrefs values. Start caches the Rigidbody2D
 * and PlayUi, which PlayerPosition and both collision handlers use. Hits from missiles, enemy
 * fire, big bullets and hurdles pass a damage amount to PlayUi.UpdateHealth unless
 * GameManager.BoostIsOn. Pickups reach the player either as particles or as triggers and go
 * through matching branches with the same effects. OnGameOverPlayer removes any active magnet or
 * boost, plays the explosion and hides the Player-tagged object.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PlayerManager : MonoBehaviour
{
    public GameObject ReuglarCannonBullet;
    public GameObject Pistols;
    public GameObject MachineGun;
    public GameObject Armor;

    public Sprite Paint1Sprite;
    public Sprite Paint2Sprite;
    public Sprite Paint3Sprite;
    public Sprite Paint4Sprite;

    public SpriteRenderer CarImage;

    public GameObject NoCollision;

    Rigidbody2D rb2d;
    /// <summary>
    /// The two limits bound the car's x position in PlayerPosition; they match the fixed limits
    /// used by PlayerMovement.
    /// </summary>
    public float PlayerMaxLeft = -3.34f;
    public float PlayerMaxRight = 3.34f;

    PlayUi playui;

    void Awake()
    {
        int MyCar = PlayerPrefs.GetInt("CurrentCar");

        // Any one of the eight side-weapon flags set to "Yes" turns on the same Pistols object, so
        // every tier shows the same pistols.
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded").Equals("Yes")) // UPGRADE 1 FOR SIDE WEAPONS
        {
            Pistols.SetActive(true);
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded2").Equals("Yes"))
        {
            Pistols.SetActive(true);
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded3").Equals("Yes"))
        {
            Pistols.SetActive(true);
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded4").Equals("Yes"))
        {
            Pistols.SetActive(true);
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded5").Equals("Yes"))
        {
            Pistols.SetActive(true);
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded6").Equals("Yes"))
        {
            Pistols.SetActive(true);
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded7").Equals("Yes"))
        {
            Pistols.SetActive(true);
        }
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded8").Equals("Yes"))
        {
            Pistols.SetActive(true);
        }
        if (PlayerPrefs.GetString("IsTopGunUpgraded").Equals("Yes"))
        {
            MachineGun.SetActive(true);
        }
        // Armor shows only from the third armor upgrade on; lower values, including a missing key
        // (read as 0), leave it off.
        if (PlayerPrefs.GetInt("CurrentArmorUpgrade") >= 3)
        {
            Armor.SetActive(true);
        }

        // If CurrentPaint matches none of the four names, the sprite already on CarImage is kept.
        if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint1"))
        {
            CarImage.sprite = Paint1Sprite;
        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint2"))
        {
            CarImage.sprite = Paint2Sprite;
        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint3"))
        {
            CarImage.sprite = Paint3Sprite;
        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint4"))
        {
            CarImage.sprite = Paint4Sprite;
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        // rb2d and playui are only set here, so PlayerPosition and the collision handlers rely on
        // Start having run first.
        rb2d = GetComponent<Rigidbody2D>();
        playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
    }

    /// <summary>
    /// Moves the car sideways by the given offset only while it is inside the limits, then clamps.
    /// For example, x 3.3 plus 0.2 gives 3.5, which the right-hand check pulls back to 3.34.
    /// </summary>
    public void PlayerPosition(float position)
    {
        if (rb2d.position.x >= PlayerMaxLeft) {

            if (rb2d.position.x <= PlayerMaxRight)
            {
                rb2d.position = new Vector2(rb2d.position.x + position, rb2d.position.y);
            }
        }

        if (rb2d.position.x < PlayerMaxLeft)
        {
            rb2d.position = new Vector2(PlayerMaxLeft, rb2d.position.y);
        }

        if (rb2d.position.x > PlayerMaxRight)
        {
            rb2d.position = new Vector2(PlayerMaxRight, transform.position.y);
        }

    }

    /// <summary>
    /// Handles pickups that arrive as particle collisions; each branch matches a pickup branch in
    /// OnTriggerEnter2D and destroys the touching object.
    /// </summary>
    void OnParticleCollision (GameObject other)
    {
        if (other.CompareTag("CoinsP")) 
        {
            print("Add One Coin");

            playui.UpdatePlayCoins();

            Destroy(other.gameObject);
        }
        else if (other.CompareTag("DiamondP"))
        {
            print("Add One Diamond");
            // Diamonds go straight into the saved total, while coins are counted by PlayUi.
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") + 1);

            Destroy(other.gameObject);
        }
        else if (other.CompareTag("DoubleBulletP"))
        {
            //Double Bullet
            PlayerSliderMovement PlayerSliderScript = (PlayerSliderMovement)FindObjectOfType(typeof(PlayerSliderMovement));
            // Stopping and then starting by name restarts the double-bullet coroutine from its
            // beginning, so a second pickup renews the effect instead of running two copies.
            PlayerSliderScript.StopCoroutine("BulletShootsCo");
            PlayerSliderScript.StartCoroutine("BulletShootsCo");

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("TwoX"))
        {
            //2x points
            playui.StopCoroutine("TwoXCo");
            playui.StartCoroutine("TwoXCo");

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("MagnetP"))
        {

            // Only one Magnet is kept. If none exists, one is spawned at the car. Otherwise its
            // pending "Des" call is rescheduled to CurrentMagnetPickupUpgrade seconds from now.
            Magnet MagnetScript = (Magnet)FindObjectOfType(typeof(Magnet));
            if (MagnetScript == null)
                Instantiate(Resources.Load("Magnet"), transform.position, Quaternion.Euler(0, 0, 0));
            else
            {
                MagnetScript.CancelInvoke("Des");
                MagnetScript.Invoke("Des", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade"));
            }

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("BoostP"))
        {

            Boost BoostScript = (Boost)FindObjectOfType(typeof(Boost));

            // A boost pickup taken while a Boost already exists is consumed with no effect and
            // does not extend it.
            if (BoostScript == null)
                Instantiate(Resources.Load("Boost"), transform.position, Quaternion.Euler(0, 0, 0));

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("HealthP"))
        {

            // Health pickups pass the negated PlayerMaxArmor, the opposite sign of the amount a
            // missile or hurdle hit passes.
            playui.UpdateHealth(-PlayerPrefs.GetInt("PlayerMaxArmor"));

            Destroy(other.gameObject);
        }
    }

    /// <summary>
    /// Called at game over. It destroys any active Magnet and Boost so they stop acting on the
    /// hidden car, then turns off NoCollision and spawns the explosion and its sound one unit above
    /// the car.
    /// </summary>
    public void OnGameOverPlayer()
    {

        Magnet MagnetScript = (Magnet)FindObjectOfType(typeof(Magnet));
        if (MagnetScript != null)
        {
            Destroy(MagnetScript.gameObject);
        }

        Boost BoostScript = (Boost)FindObjectOfType(typeof(Boost));
        if (BoostScript != null)
        {
            Destroy(BoostScript.gameObject);
        }

        NoCollision.SetActive(false);
        Instantiate(Resources.Load("Explosion2"), transform.position, Quaternion.Euler(0, 0, 0));
        Instantiate(Resources.Load("ExplosionSfx"), new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.Euler(0, 0, 0));

        // The object is looked up by the Player tag and deactivated, which ends every script on
        // it.
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        Player.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {


        // Handles hazards first, then pickups that arrive as trigger colliders.
        if (other.CompareTag("Missile"))
        {
            // A missile costs PlayerMaxArmor health, and it is destroyed whether or not a boost
            // blocked the damage.
            if (!GameManager.BoostIsOn)
            {
                playui.UpdateHealth(PlayerPrefs.GetInt("PlayerMaxArmor"));
            }
            Destroy(other.gameObject);
        }

        else if (other.CompareTag("EnemyFire"))
        {
            // Enemy fire costs 2 health; like a missile, it does no harm during a boost.
            if (!GameManager.BoostIsOn)
            {
                playui.UpdateHealth(2);
                Destroy(other.gameObject);
            }
            else
            {
                Destroy(other.gameObject);
            }
        }

        else if (other.CompareTag("BigBullet"))
        {
            // A big bullet costs 10 health and is deactivated rather than destroyed.
            if (!GameManager.BoostIsOn)
            {
                playui.UpdateHealth(10);
            }
            other.gameObject.SetActive(false);
        }

        else if (other.CompareTag("Hurdle"))
        {
            // Without a boost, a hurdle costs PlayerMaxArmor health and stays in place. During a
            // boost it is destroyed and does no harm.
            if (!GameManager.BoostIsOn)
            {
                playui.UpdateHealth(PlayerPrefs.GetInt("PlayerMaxArmor"));
            }
            else
            {
                Destroy(other.gameObject);
            }

        }

        else if (other.CompareTag("CoinsP"))
        {
            // The pickup branches from here on have the same effects as those in
            // OnParticleCollision.
            print("Add One Coin");

            playui.UpdatePlayCoins();

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("DiamondP"))
        {
            print("Add One Diamond");
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") + 1);

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("DoubleBulletP"))
        {
            //Double Bullet
            PlayerSliderMovement PlayerSliderScript = (PlayerSliderMovement)FindObjectOfType(typeof(PlayerSliderMovement));
            PlayerSliderScript.StopCoroutine("BulletShootsCo");
            PlayerSliderScript.StartCoroutine("BulletShootsCo");

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("TwoX"))
        {
            //2x points
            playui.StopCoroutine("TwoXCo");
            playui.StartCoroutine("TwoXCo");

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("MagnetP"))
        {

            Magnet MagnetScript = (Magnet)FindObjectOfType(typeof(Magnet));
            if (MagnetScript == null)
                Instantiate(Resources.Load("Magnet"), transform.position, Quaternion.Euler(0, 0, 0));
            else
            {
                MagnetScript.CancelInvoke("Des");
                // The int upgrade level is used as the delay in seconds before the magnet's "Des"
                // runs.
                MagnetScript.Invoke("Des", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade"));
            }

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("BoostP"))
        {

            Boost BoostScript = (Boost)FindObjectOfType(typeof(Boost));

            if (BoostScript == null)
                Instantiate(Resources.Load("Boost"), transform.position, Quaternion.Euler(0, 0, 0));

            Destroy(other.gameObject);
        }

        else if (other.CompareTag("HealthP"))
        {

            // Uses the same negated PlayerMaxArmor as the particle health pickup.
            playui.UpdateHealth(-PlayerPrefs.GetInt("PlayerMaxArmor"));

            Destroy(other.gameObject);
        }
    }
}
