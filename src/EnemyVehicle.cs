/*
 * Runs one pooled enemy vehicle that falls down a lane. FixedUpdate moves it along y at the
 * current speed. ResetMe places a vehicle back on the road, sets that speed from the distance
 * covered and the boost state, refills its health and shows the body again. OnTriggerEnter2D takes
 * damage from three bullet kinds and kills outright on Boost contact, drawing health on a child
 * fill image; at zero health it hides itself, spawns an explosion, a score popup and a random
 * drop, hands itself back to EnemyVehiclePooling by lane and reports the score to PlayUi. Start
 * must run once to set the upgrade-based damage and extra health that ResetMe and the hit handlers
 * read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyVehicle : MonoBehaviour {

	/// <summary>
	/// Child UI image used as the health bar; its fillAmount is remaining health over
	/// DestroyMeAfterBullets, and it stays hidden until the first hit after each ResetMe.
	/// </summary>
	private Image VehicleLifefillimage;
	private Rigidbody2D rb;
	private SpriteRenderer spriterenderer;
	private PolygonCollider2D polygonCollider2d;
	private Vector2 StartingPosition;
	/// <summary>
	/// bulletshits is the remaining health, refilled by ResetMe and lowered by hits; Detucted is
	/// what one regular bullet removes, set once in Start from the weapon upgrade.
	/// </summary>
	private float bulletshits, Detucted;
	private PlayUi playui;
	private int CurrentBullet;

	public Sprite fire;

	public int KillScoreOfThis = 20;
	/// <summary>
	/// Maximum health; Start raises it by the upgrade level, so the inspector value is only the
	/// base.
	/// </summary>
	public float DestroyMeAfterBullets = 10;
	/// <summary>
	/// Base speed from the inspector; the lowercase speed is what FixedUpdate applies, changed by
	/// ResetMe, Boosting, player contact and the off-screen trigger. Negative values move the
	/// vehicle down.
	/// </summary>
	public float Speed = -5f;
    public float BottomOffscreenSpeed = -7;
	private float speed = -5;
    /// <summary>
    /// Sets how many coins GenerateCoins drops.
    /// </summary>
    public int VehicleNumber = 1;

    private EnemyVehiclePooling evp;

    // Use this for initialization
    void Start () {
        // Read by Fires to stop shooting while a big enemy is active.
        evp = (EnemyVehiclePooling)FindObjectOfType(typeof(EnemyVehiclePooling));
        rb = GetComponent<Rigidbody2D>();
		playui = (PlayUi)FindObjectOfType (typeof(PlayUi));
		spriterenderer = GetComponent<SpriteRenderer> ();
		polygonCollider2d = GetComponent<PolygonCollider2D> ();
		VehicleLifefillimage = GetComponentInChildren<Image> ();
		StartingPosition = transform.position;

		// Stored upgrade minus one; with no stored key GetInt gives 0, so CurrentBullet is -1.
		CurrentBullet = PlayerPrefs.GetInt ("CurrentMainWeaponUpgrade") - 1;

		// Levels map in a repeating pattern: 1 gives 1, 2/5/8 give 1.5, 3/6/9 give 2, 4/7/10 give
		// 2.5. Any other value leaves Detucted at its default of 0.
		if (CurrentBullet == 1) {
			Detucted = 1;
		} else if (CurrentBullet == 2 || CurrentBullet == 5 || CurrentBullet == 8) {
			Detucted = 1.5f;
		} else if (CurrentBullet == 3 || CurrentBullet == 6 || CurrentBullet == 9) {
			Detucted = 2.0f;
		} else if (CurrentBullet == 4 || CurrentBullet == 7 || CurrentBullet == 10) {
			Detucted = 2.5f;
		}

		// Each level from 2 to 10 adds its own number to maximum health; level 4 with the default
		// 10 gives 14, so 2.5-damage bullets need 6 hits (14 / 2.5 = 5.6, rounded up). Level 1
		// adds nothing. This runs only in Start, so the bonus is added once per object even across
		// pool reuse.
		if (CurrentBullet == 2) {
			DestroyMeAfterBullets += 2;
		} else if (CurrentBullet == 3) {
			DestroyMeAfterBullets += 3;
		} else if (CurrentBullet == 4) {
			DestroyMeAfterBullets += 4;
		} else if (CurrentBullet == 5) {
			DestroyMeAfterBullets += 5;
		} else if (CurrentBullet == 6) {
			DestroyMeAfterBullets += 6;
		} else if (CurrentBullet == 7) {
			DestroyMeAfterBullets += 7;
		} else if (CurrentBullet == 8) {
			DestroyMeAfterBullets += 8;
		} else if (CurrentBullet == 9) {
			DestroyMeAfterBullets += 9;
		} else if (CurrentBullet == 10) {
			DestroyMeAfterBullets += 10;
		}
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // Horizontal velocity is set to zero every physics step, so the vehicle travels straight
        // along y; the lane lookups compare transform.position.x with exact values and need x to
        // stay where ResetMe put it.
        rb.velocity = new Vector2(0, speed);
        
	}

	void Fires(){
        // Once a big enemy is active, a repeating Invoke of Fires is cancelled instead of spawning
        // another shot.
        if (evp.IsBigEnemyActivated)
        {
            CancelInvoke("Fires");
        }
        else
        {
            GameObject efire = (GameObject)Instantiate(Resources.Load("EnemyFire"));
            // The shot starts one unit below the vehicle's centre.
            efire.transform.position = new Vector2(transform.position.x, transform.position.y - 1);
        }
	}

	public void Boosting()
	{
        if (playui == null)
        {
            playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
        }

        // Distance tiers: up to 1000 uses Speed, up to 2000 Speed-3, up to 3000 Speed-4, up to
        // 4000 Speed-5, beyond that Speed-6; with Speed -5 at distance 2500 this gives -9.
        if (playui.RunTimeDistanceCover() <= 1000)
        {
            speed = Speed;
        }
        else if (playui.RunTimeDistanceCover() <= 2000)
        {
            speed = Speed - 3;
        }
        else if (playui.RunTimeDistanceCover() <= 3000)
        {
            speed = Speed - 4;
        }
        else if (playui.RunTimeDistanceCover() <= 4000)
        {
            speed = Speed - 5;
        }
        else
        {
            speed = Speed - 6;
        }

        // While boosting, the tiered value is replaced by a fixed -30 before ResetMe adds its
        // random spread.
        speed = -30;

    }

	/// <summary>
	/// Passes the spawn position straight to ResetMe, which checks the boost state itself.
	/// </summary>
	public void NotBoosting(float x, float y)
	{
		ResetMe (x,y);
	}

	/// <summary>
	/// Puts a pooled vehicle back in play at (x, y): picks the speed, refills health, hides the bar
	/// and re-enables the sprite and collider that a kill turned off.
	/// </summary>
	public void ResetMe(float x,float y)
	{
        // ResetMe can be called before Start has run, so each cached reference it needs is fetched
        // on demand.
        if (playui == null)
        {
            playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
        }

        if (playui.RunTimeDistanceCover() <= 1000)
        {
            speed = Speed;
        }
        else if (playui.RunTimeDistanceCover() <= 2000)
        {
            speed = Speed - 3;
        }
        else if (playui.RunTimeDistanceCover() <= 3000)
        {
            speed = Speed - 4;
        }
        else if (playui.RunTimeDistanceCover() <= 4000)
        {
            speed = Speed - 5;
        }
        else
        {
            speed = Speed - 6;
        }

		// GameManager.BoostIsOn chooses between the fixed boost speed and the distance tier
		// computed again below.
		if (GameManager.BoostIsOn == true)
		{
            Boosting();
		}
		else
		{
            if (playui.RunTimeDistanceCover() <= 1000)
            {
                speed = Speed;
            }
            else if (playui.RunTimeDistanceCover() <= 2000)
            {
                speed = Speed - 3;
            }
            else if (playui.RunTimeDistanceCover() <= 3000)
            {
                speed = Speed - 4;
            }
            else if (playui.RunTimeDistanceCover() <= 4000)
            {
                speed = Speed - 5;
            }
            else
            {
                speed = Speed - 6;
            }


        }

		// The bar is reset to full and hidden until the next hit.
		if (VehicleLifefillimage == null) VehicleLifefillimage = GetComponentInChildren<Image> ();
		VehicleLifefillimage.enabled = false;
		VehicleLifefillimage.fillAmount = 1f;
		// Health restarts at the current maximum, which includes the upgrade bonus only once Start
		// has run.
		bulletshits = DestroyMeAfterBullets;
		// Random.Range with floats includes both ends, so -8 becomes a value in [-9, -7] and a
		// boosted -30 one in [-31, -29]; vehicles reset at the same tier still differ in speed.
		speed = Random.Range (speed - 1, speed + 1);
		if (spriterenderer == null) spriterenderer = GetComponent<SpriteRenderer> ();
		// A kill hides the sprite and disables the collider rather than deactivating the object,
		// so both are switched back on here.
		spriterenderer.enabled = true;
		if (polygonCollider2d == null) polygonCollider2d = GetComponent<PolygonCollider2D> ();
		polygonCollider2d.enabled = true;
		// x must be one of the four lane values (-4.1, -1.35, 1.35, 4.1) for a kill or DestroyMe
		// to return this vehicle to its pool.
		transform.position = new Vector2 (x, y);
	}

    


    void OnTriggerEnter2D (Collider2D other)
	{
		if (other.CompareTag ("RBullet")) {
            // The bullet is handed back to BulletPooling as soon as it connects, whatever health
            // remains.
            BulletPooling.instance.DestroyRegulerBulletToPooled(other.gameObject);
            if (VehicleLifefillimage.enabled == false)
                VehicleLifefillimage.enabled = true;

            // With maximum 14 and Detucted 2.5, one hit leaves 11.5 and the bar at 11.5 / 14 ≈
            // 0.82.
            bulletshits -= Detucted;

            VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;

            // The last hit can push health below zero; any value at or under zero counts as a
            // kill.
            if (bulletshits <= 0)
            {
                //bomb marbe
                spriterenderer.enabled = false;
                // With the collider off, no more triggers reach this object, so the kill steps
                // below run once per life.
                polygonCollider2d.enabled = false;
                Instantiate(Resources.Load("Explosion2"), transform.position, Quaternion.Euler(0, 0, 0));
                GameObject scorecanv = (GameObject)Instantiate(Resources.Load("ScoreCanvas"), transform.position, Quaternion.Euler(0, 0, 0));

                // With the 2X bonus on, the popup turns red and shows double the score; the value
                // passed to UpdateKillScore stays KillScoreOfThis.
                if (!playui.TwoXIsOn)
                {
                    scorecanv.GetComponentInChildren<Text>().color = Color.yellow;
                    scorecanv.GetComponentInChildren<Text>().text = KillScoreOfThis.ToString();
                }
                else
                {
                    scorecanv.GetComponentInChildren<Text>().color = Color.red;
                    scorecanv.GetComponentInChildren<Text>().text = "2X\n" + (KillScoreOfThis + KillScoreOfThis).ToString();
                }

                // Random.value lies in [0, 1], so this table gives coins 88%, DoubleBulletP 2%,
                // MagnetP 2%, TwoX 3%, HealthP 3% and BoostP the last 2%.
                float f = Random.value;


                if (f <= 0.88f)
                { if (gameObject.activeInHierarchy == true)
                    {
                            // Coroutines only start on an active object, so an inactive vehicle
                            // drops no coins; the coroutine is stopped by name first, then
                            // restarted.
                            StopCoroutine("GenerateCoins");
                            StartCoroutine("GenerateCoins");
                            
                    }
                }
                else if (f <= 0.90f)
                {
                    Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                }
                else if (f <= 0.92f)
                {
                    Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                }
                else if (f <= 0.95f)
                {
                    Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                }
                else if (f <= 0.98f)
                {
                    Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                }
                else
                {
                    Instantiate(Resources.Load("BoostP"), transform.position, transform.rotation);
                }

                // The pool is chosen by exact x: -4.1 is lane 1, -1.35 lane 2, 1.35 lane 3, 4.1
                // lane 4; any other x skips the pool call.
                if (transform.position.x == -4.1f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(1);
                }
                else if (transform.position.x == -1.35f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(2);
                }
                else if (transform.position.x == 1.35f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(3);
                }
                else if (transform.position.x == 4.1f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(4);
                }

                // The base score is reported to PlayUi after the vehicle has been handed to its
                // pool.
                playui.UpdateKillScore(KillScoreOfThis);
            }
		
		} else if (other.CompareTag ("Player")) {
            // A positive speed moves the vehicle upward for 1.5 seconds, then AdjustSpeed sets the
            // inspector Speed, not the tiered and spread value ResetMe chose.
            speed = 2;
            Invoke("AdjustSpeed", 1.5f);
            // Player contact is reported to PlayUi as UpdateHealth(1).
            playui.UpdateHealth(1);
		} else if (other.CompareTag ("RemoveVehicle")) {
            // Past the bottom strip the vehicle is released after 0.1 seconds; a second
            // RemoveVehicle trigger while that is pending cancels the wait and releases it at
            // once.
            speed = BottomOffscreenSpeed;
            if (!IsInvoking("DestroyMe"))
            {
                Invoke("DestroyMe", 0.1f);
            }
            else
            {
                CancelInvoke("DestroyMe");
                DestroyMe();
            }

		} else if (other.CompareTag ("MBullet")) {
            BulletPooling.instance.DestroyMachineGunBulletToPooled(other.gameObject);
			if (VehicleLifefillimage.enabled == false)
				VehicleLifefillimage.enabled = true;

			// Machine-gun rounds remove a flat 10 whatever the upgrade, so a vehicle with maximum
			// 10 falls to one round.
			bulletshits -= 10;

            VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;

			if (bulletshits <= 0) {
                //bomb marbe
                spriterenderer.enabled = false;
                polygonCollider2d.enabled = false;
				Instantiate (Resources.Load ("Explosion2"), transform.position, Quaternion.Euler (0, 0, 0));
				GameObject scorecanv = (GameObject)Instantiate (Resources.Load ("ScoreCanvas"), transform.position, Quaternion.Euler (0, 0, 0));
				// This popup keeps the prefab's colour and never shows the 2X form.
				scorecanv.GetComponentInChildren<Text> ().text = KillScoreOfThis.ToString ();

             // Same drop odds as the regular-bullet kill.
             float f =Random.value;


                if (f <= 0.88f)
                { if (gameObject.activeInHierarchy == true)
                    {
                            StopCoroutine("GenerateCoins");
                            StartCoroutine("GenerateCoins");
                          
                    }
                }
                else if (f <= 0.90f)
                {
                    Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                }
                else if (f <= 0.92f)
                {
                    Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                }
                else if (f <= 0.95f)
                {
                    Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                }
                else if (f <= 0.98f)
                {
                    Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                }
                else
                {
                    Instantiate(Resources.Load("BoostP"), transform.position, transform.rotation);
                }

                if (transform.position.x == -4.1f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(1);

                }
                else if (transform.position.x == -1.35f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(2);

                }
                else if (transform.position.x == 1.35f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(3);

                }
                else if (transform.position.x == 4.1f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(4);

                }

                playui.UpdateKillScore (KillScoreOfThis);
			}

		} else if (other.CompareTag ("DBullet")) {
            BulletPooling.instance.DestroyDroneBulletToPooled(other.gameObject);
            if (VehicleLifefillimage.enabled == false)
                VehicleLifefillimage.enabled = true;
            // Drone damage follows the stored drone level: 1–2 take 2, 3–4 take 3, 5–6 take 4, 7–8
            // take 5, 9–10 take 6; other levels take nothing.
            if (PlayerPrefs.GetInt("CurrentDrone")==1 || PlayerPrefs.GetInt("CurrentDrone")==2 )
                bulletshits -= 2;
            else if (PlayerPrefs.GetInt("CurrentDrone") == 3 || PlayerPrefs.GetInt("CurrentDrone") == 4)
                bulletshits -= 3;
            else if (PlayerPrefs.GetInt("CurrentDrone") == 5 || PlayerPrefs.GetInt("CurrentDrone") == 6)
                bulletshits -= 4;
            else if (PlayerPrefs.GetInt("CurrentDrone") == 7 || PlayerPrefs.GetInt("CurrentDrone") == 8)
                bulletshits -= 5;
            else if (PlayerPrefs.GetInt("CurrentDrone") == 9 || PlayerPrefs.GetInt("CurrentDrone") == 10)
                bulletshits -= 6;

            VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;

			if (bulletshits <= 0) {
				//bomb marbe
				spriterenderer.enabled =false;
				polygonCollider2d.enabled = false;
				Instantiate (Resources.Load ("Explosion2"), transform.position, Quaternion.Euler (0, 0, 0));
				GameObject scorecanv = (GameObject)Instantiate (Resources.Load ("ScoreCanvas"), transform.position, Quaternion.Euler (0, 0, 0));
				scorecanv.GetComponentInChildren<Text> ().text = KillScoreOfThis.ToString ();

                float f = Random.value;


                if (f <= 0.88f)
                { if (gameObject.activeInHierarchy == true)
                    {
                        StopCoroutine("GenerateCoins");
                        StartCoroutine("GenerateCoins");
                       
                    }
                }
                else if (f <= 0.90f)
                {
                    Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                }
                else if (f <= 0.92f)
                {
                    Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                }
                else if (f <= 0.95f)
                {
                    Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                }
                else if (f <= 0.98f)
                {
                    Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                }
                else
                {
                    Instantiate(Resources.Load("BoostP"), transform.position, transform.rotation);
                }

                if (transform.position.x == -4.1f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(1);
                }
                else if (transform.position.x == -1.35f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(2);
                }
                else if (transform.position.x == 1.35f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(3);
                }
                else if (transform.position.x == 4.1f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(4);
                }

                playui.UpdateKillScore (KillScoreOfThis);
			}
		}
		else if (other.CompareTag ("Boost")) {
            // Boost contact kills regardless of remaining health and empties the bar.
            if (VehicleLifefillimage.enabled == false)
				VehicleLifefillimage.enabled = true;
			bulletshits = 0;
			VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;

            //bomb marbe
            spriterenderer.enabled = false;
            polygonCollider2d.enabled = false;
            Instantiate(Resources.Load("Explosion2"), transform.position, Quaternion.Euler(0, 0, 0));
            GameObject scorecanv = (GameObject)Instantiate(Resources.Load("ScoreCanvas"), transform.position, Quaternion.Euler(0, 0, 0));

            if (!playui.TwoXIsOn)
            {
                scorecanv.GetComponentInChildren<Text>().color = Color.yellow;
                scorecanv.GetComponentInChildren<Text>().text = KillScoreOfThis.ToString();
            }
            else
            {
                scorecanv.GetComponentInChildren<Text>().color = Color.red;
                scorecanv.GetComponentInChildren<Text>().text = "2X\n" + (KillScoreOfThis + KillScoreOfThis).ToString();
            }

                // Boost kills use their own table: coins 88%, then DoubleBulletP, MagnetP and TwoX
                // 3% each, and HealthP for the remaining share of about 3%; no BoostP drops here.
                float f = Random.value;


                if (f <= 0.88f)
                { if (gameObject.activeInHierarchy == true)
                    {
                            StopCoroutine("GenerateCoins");
                            StartCoroutine("GenerateCoins");
                    }
                    }
                else if (f <= 0.91f)
                {
                    Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                }
                else if (f <= 0.94f)
                {
                    Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                }
                else if (f <= 0.97f)
                {
                    Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                }
                else 
                {
                    Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                }

                if (transform.position.x == -4.1f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(1);
                }
                else if (transform.position.x == -1.35f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(2);
                }
                else if (transform.position.x == 1.35f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(3);
                }
                else if (transform.position.x == 4.1f)
                {
                    EnemyVehiclePooling.instance.DestroyVehicle(4);
                }

                playui.UpdateKillScore (KillScoreOfThis);

		}
	}

	void AdjustSpeed()
	{
		// Restores the inspector Speed after player contact.
		speed =Speed;
	}

    /// <summary>
    /// Returns this vehicle to its lane's pool with the same exact-x lookup as the kill handlers;
    /// an x off the four lanes does nothing.
    /// </summary>
    void DestroyMe()
    {
        if (transform.position.x == -4.1f)
        {
            EnemyVehiclePooling.instance.DestroyVehicle(1);
        }
        else if (transform.position.x == -1.35f)
        {
            EnemyVehiclePooling.instance.DestroyVehicle(2);
        }
        else if (transform.position.x == 1.35f)
        {
            EnemyVehiclePooling.instance.DestroyVehicle(3);
        }
        else if (transform.position.x == 4.1f)
        {
            EnemyVehiclePooling.instance.DestroyVehicle(4);
        }

    }
     /// <summary>
     /// VehicleNumber 1 drops one coin at the centre; 2, 3 and 4 drop that many coins scattered up
     /// to 0.7 units in x and y; any other number drops 4. No frame is awaited, so all coins appear
     /// during the StartCoroutine call.
     /// </summary>
     IEnumerator GenerateCoins()
    {
        if(VehicleNumber == 1)
        {
            Instantiate(Resources.Load("NCoinP"), transform.position, transform.rotation);
        } else if (VehicleNumber == 2)
        {
            for (int i = 1; i <= 2; i++)
            {
                Debug.Log(i);
                Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x-0.7f, transform.position.x+0.7f), Random.Range(transform.position.y-0.7f,transform.position.y+0.7f)), transform.rotation);
            }
        } else if (VehicleNumber == 3)
        {
            for (int i = 1; i <= 3; i++)
            {
                Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x - 0.7f, transform.position.x + 0.7f), Random.Range(transform.position.y - 0.7f, transform.position.y + 0.7f)), transform.rotation);
            }
        } else if (VehicleNumber == 4)
        {
            for (int i = 1; i <= 4; i++)
            {
                Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x - 0.7f, transform.position.x + 0.7f), Random.Range(transform.position.y - 0.7f, transform.position.y + 0.7f)), transform.rotation);
            }
        } else
        {
            for(int i = 1;i <= 4; i++)
            {
                Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x - 0.7f, transform.position.x + 0.7f), Random.Range(transform.position.y - 0.7f, transform.position.y + 0.7f)), transform.rotation);
            }
        }
        // Ends the coroutine in its first step, without waiting a frame.
        yield break;
    } 

}
