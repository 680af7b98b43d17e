/*
 * Drives a pooled enemy vehicle that scrolls down the screen, spawns an "EnemyFire" prefab every
 * 0.3 seconds, and takes damage from several bullet tags. Start caches components and works out
 * per-hit damage and extra health from the stored main-weapon upgrade. ResetMe prepares a vehicle
 * for reuse: it picks a speed tier from distance covered, refills health and moves the vehicle to
 * (x, y). OnTriggerEnter2D subtracts damage from bulletshits and shows the remaining ratio on a
 * child Image. At zero health it hides the vehicle, spawns an explosion, a score popup and a
 * random drop, calls EnemyVehiclePooling.DestroyVehicle with a lane number chosen from x, and adds
 * kill score. FixedUpdate applies the speed field as vertical velocity on every physics step.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnemyVehicleFiring : MonoBehaviour {

	/// <summary>
	/// Child Image used as the health bar. ResetMe hides it, the first hit shows it, and its
	/// fillAmount is remaining health divided by DestroyMeAfterBullets.
	/// </summary>
	private Image VehicleLifefillimage;
	private Rigidbody2D rb;
	private SpriteRenderer spriterenderer;
	private BoxCollider2D boxcollider2d;
	private Vector2 StartingPosition;
	public int KillScoreOfThis = 20;
	/// <summary>
	/// Maximum health. Start raises it by upgrade levels 2 to 10, and ResetMe copies it into
	/// bulletshits.
	/// </summary>
	public float DestroyMeAfterBullets = 10f;
	/// <summary>
	/// Remaining health. It is refilled in ResetMe and reduced by each hit, and at zero or below
	/// the vehicle is destroyed.
	/// </summary>
	private float bulletshits;
	/// <summary>
	/// Base speed. Negative values move the vehicle down because FixedUpdate multiplies it by
	/// Vector2.up.
	/// </summary>
	public float Speed = -5f;
	public float BottomOffscreenSpeed = -7f;
	/// <summary>
	/// Live velocity read in FixedUpdate. It is overwritten by the distance tiers, by collisions,
	/// by AdjustSpeed and by ResetMe.
	/// </summary>
	private float speed = -5f;
	/// <summary>
	/// Damage taken per RBullet hit, set in Start from CurrentBullet. It stays 0 when CurrentBullet
	/// is outside 1 to 10.
	/// </summary>
	private float Detucted;
	private PlayUi playui;
	/// <summary>
	/// Chooses how many coins GenerateCoins spawns.
	/// </summary>
	public int VehicleNumber = 1;
	private int CurrentBullet;
	public Sprite fire;


	void Start()
	{
		playui = (PlayUi)FindObjectOfType(typeof(PlayUi));

		spriterenderer = GetComponent<SpriteRenderer> ();
		boxcollider2d = GetComponent<BoxCollider2D> ();

		VehicleLifefillimage = GetComponentInChildren<Image> ();
		StartingPosition = transform.position;
		rb = GetComponent<Rigidbody2D>();
		// PlayerPrefs.GetInt returns 0 for a missing key, giving -1 here. That matches no case
		// below, so Detucted stays 0 and health is not raised.
		CurrentBullet = PlayerPrefs.GetInt ("CurrentMainWeaponUpgrade") - 1;
		// First call after 0.3 s, then every 0.3 s for as long as the component is enabled. Fires
		// passes no position, so the prefab spawns at its own stored transform.
		InvokeRepeating ("Fires", 0.3f, 0.3f);
		// Level 1 deals 1, and levels 2 to 10 cycle through 1.5, 2 and 2.5. For example,
		// CurrentBullet 6 gives 2.
		if (CurrentBullet == 1) {
			Detucted = 1f;
		} else if (CurrentBullet == 2 || CurrentBullet == 5 || CurrentBullet == 8) {
			Detucted = 1.5f;
		} else if (CurrentBullet == 3 || CurrentBullet == 6 || CurrentBullet == 9) {
			Detucted = 2f;
		} else if (CurrentBullet == 4 || CurrentBullet == 7 || CurrentBullet == 10) {
			Detucted = 2.5f;
		}


		// Levels 2 to 10 add their own number to health. With the default 10 and level 6, health
		// becomes 16, which takes 8 RBullet hits at 2 damage each.
		if (CurrentBullet == 2) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+2;
		}else if(CurrentBullet == 3) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+3;
		}else if(CurrentBullet == 4) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+4;
		}else if(CurrentBullet == 5) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+5;
		}else if(CurrentBullet == 6) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+6;
		}else if(CurrentBullet == 7) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+7;
		}else if(CurrentBullet == 8) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+8;
		}else if(CurrentBullet == 9) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+9;
		} else if(CurrentBullet == 10) {
			DestroyMeAfterBullets = DestroyMeAfterBullets+10;
		}
	}
	void FixedUpdate ()
	{
		// Only the y component is driven, so any x velocity is cleared on every step.
		rb.velocity = Vector2.up * speed;
	}

	void Fires()
	{
		Instantiate(Resources.Load ("EnemyFire"));
	}

	/// <summary>
	/// Sets speed for the boosted state and is called from ResetMe when GameManager.BoostIsOn is
	/// set.
	/// </summary>
	public void Boosting()
	{
		if(playui == null)
		{
			playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
		}


		// Up to 1000 distance uses Speed, and each further band of 1000 subtracts more. For
		// example, distance 2500 with Speed -5 gives -9.
		if (playui.RunTimeDistanceCover () <= 1000)
		{
			speed = Speed;
		} 
		else if(playui.RunTimeDistanceCover () <= 2000)
		{
			speed = Speed-3f;
		}
		else if(playui.RunTimeDistanceCover () <= 3000)
		{
			speed = Speed-4f;
		}
		else if(playui.RunTimeDistanceCover () <= 4000)
		{
			speed = Speed-5f;
		}
		else
		{
			speed = Speed-6f;
		}
		// Whatever the tier, speed leaves this method at -30.
		speed = -30f;
	}

	/// <summary>
	/// Delegates to ResetMe, so it also refills health and repositions the vehicle, not just its
	/// speed.
	/// </summary>
	public void NotBoosting(float x,float y)
	{
		ResetMe (x,y);

	}

	/// <summary>
	/// The distance tiers here repeat the ones in Boosting, and the branch on BoostIsOn below
	/// decides which result is kept.
	/// </summary>
	public void ResetMe(float x,float y)
	{
		if(playui == null)
		{
			playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
		}

		if (playui.RunTimeDistanceCover () <= 1000)
		{
			speed = Speed;
		} 
		else if(playui.RunTimeDistanceCover () <= 2000)
		{
			speed = Speed-3f;
		}
		else if(playui.RunTimeDistanceCover () <= 3000)
		{
			speed = Speed-4f;
		}
		else if(playui.RunTimeDistanceCover () <= 4000)
		{
			speed = Speed-5f;
		}
		else
		{
			speed = Speed-6f;
		}

		// GameManager.BoostIsOn is a static flag. When it is set, the boosted speed replaces the
		// tier chosen above.
		if (GameManager.BoostIsOn) {
			Boosting ();
		}
		else{

			if (playui.RunTimeDistanceCover () <= 1000)
			{
				speed = Speed;
			} 
			else if(playui.RunTimeDistanceCover () <= 2000)
			{
				speed = Speed-3f;
			}
			else if(playui.RunTimeDistanceCover () <= 3000)
			{
				speed = Speed-4f;
			}
			else if(playui.RunTimeDistanceCover () <= 4000)
			{
				speed = Speed-5f;
			}
			else
			{
				speed = Speed-6f;
			}
		}


		// These lazy lookups cover ResetMe running before Start has cached the components.
		if (VehicleLifefillimage == null) 
		{
			VehicleLifefillimage = GetComponentInChildren<Image>();
		}
		VehicleLifefillimage.enabled = false;
		VehicleLifefillimage.fillAmount = 1;

		bulletshits = DestroyMeAfterBullets;
		// The ±1 jitter comes after the tier is chosen, so it applies on top of it. For example,
		// -9 becomes a value between -10 and -8.
		speed = Random.Range (speed-1f,speed+1f);
		if(spriterenderer == null)
		{
			spriterenderer = GetComponent<SpriteRenderer>();
		}
		spriterenderer.enabled = true;
		if(boxcollider2d == null)
		{
			boxcollider2d = GetComponent<BoxCollider2D>();
		}
		boxcollider2d.enabled = true;
		// Position is set last, after health, visuals and collider are restored.
		transform.position = new Vector2(x,y);
	}

	/// <summary>
	/// Dispatches on the tag of the other collider. Every killing branch hides the vehicle rather
	/// than deactivating it, so the coin coroutine can still start.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{

		if (other.CompareTag ("RBullet")) {

			// The bullet goes back to BulletPooling before damage is applied.
			BulletPooling.instance.DestroyRegulerBulletToPooled (other.gameObject);

			if (VehicleLifefillimage.enabled == false) {
				VehicleLifefillimage.enabled = true;
			}
			if (other.CompareTag ("RBullet")) {
				// For example, with health 16 and Detucted 2, the fill becomes 14 / 16 = 0.875.
				bulletshits = bulletshits - Detucted;
			} else if (other.CompareTag ("MBullet")) {
				bulletshits = bulletshits - 5;
			}
			// The ratio can go below zero, but Image clamps fillAmount to the range 0 to 1.
			VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;
			if (bulletshits <= 0) {

				// The collider is disabled so no further triggers reach the destroyed vehicle.
				spriterenderer.enabled = false;
				boxcollider2d.enabled = false;
				Instantiate (Resources.Load ("Explosion2"), transform.position, Quaternion.Euler (0f, 0f, 0f));
				GameObject ScoreObject = (GameObject)Instantiate (Resources.Load ("ScoreCanvas"), transform.position, Quaternion.Euler (0f, 0f, 0f));
				// With TwoXIsOn the popup shows double the score in red, while UpdateKillScore
				// still receives the base KillScoreOfThis.
				if (playui.TwoXIsOn == false) {
					ScoreObject.GetComponentInChildren<Text> ().color = Color.yellow;
					ScoreObject.GetComponentInChildren<Text> ().text = KillScoreOfThis.ToString ();
				} else {
					ScoreObject.GetComponentInChildren<Text> ().color = Color.red;

					ScoreObject.GetComponentInChildren<Text> ().text = "2X\n" + (KillScoreOfThis + KillScoreOfThis).ToString ();
				}

				// Drop odds: coins 88%, DoubleBulletP 2%, MagnetP 2%, TwoX 3%, HealthP 3% and
				// BoostP 2%.
				float DropCoin = Random.value;
				if (DropCoin <= 0.88f) {
					// StartCoroutine needs an active object. Stopping first keeps only one
					// GenerateCoins running.
					if (gameObject.activeInHierarchy) {
						StopCoroutine ("GenerateCoins");
						StartCoroutine ("GenerateCoins");
					}

				} else if(DropCoin <= 0.90f ) {
					Instantiate (Resources.Load ("DoubleBulletP"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.92f ) {
					Instantiate (Resources.Load ("MagnetP"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.95f) {
					Instantiate (Resources.Load ("TwoX"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.98f) {
					Instantiate (Resources.Load ("HealthP"),transform.position, transform.rotation);
				} else{
					Instantiate (Resources.Load ("BoostP"),transform.position, transform.rotation);
				}

				// Only an x exactly equal to one of these four lane values leads to a
				// DestroyVehicle call, so the x passed to ResetMe must match them.
				if (transform.position.x == -4.1f) {
					EnemyVehiclePooling.instance.DestroyVehicle (1);
				} else if (transform.position.x == -1.35f) {
					EnemyVehiclePooling.instance.DestroyVehicle (2);
				} else if (transform.position.x == 1.35f) {
					EnemyVehiclePooling.instance.DestroyVehicle (3);
				} else if (transform.position.x == 4.1f) {
					EnemyVehiclePooling.instance.DestroyVehicle (4);
				}

				playui.UpdateKillScore (KillScoreOfThis);
			}
		} else if (other.CompareTag ("Player")) {
			// A positive speed pushes the vehicle upward. After 1.5 s, AdjustSpeed restores the
			// base Speed rather than the distance tier.
			speed = 2f;
			Invoke ("AdjustSpeed",1.5f);
			playui.UpdateHealth (1);
		} else if (other.CompareTag ("RemoveVehicle")) {

			// The first contact schedules DestroyMe in 0.1 s. A contact while that call is still
			// pending cancels it and runs DestroyMe at once.
			speed = BottomOffscreenSpeed;
			if (IsInvoking ("DestroyMe") == false) {
				Invoke ("DestroyMe", 0.1f);
			} else {
				CancelInvoke ("DestroyMe");
				DestroyMe ();
			}

		} else if (other.CompareTag ("MBullet")) {
			BulletPooling.instance.DestroyMachineGunBulletToPooled (other.gameObject);
			if (VehicleLifefillimage.enabled == false) {
				VehicleLifefillimage.enabled = true;
			}
			// Machine-gun hits deal a flat 10. The popup in this branch gets no 2X styling.
			bulletshits = bulletshits - 10;
			VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;
			if (bulletshits <= 0) {

				spriterenderer.enabled = false;
				boxcollider2d.enabled = false;
				Instantiate (Resources.Load ("Explosion2"), transform.position, Quaternion.Euler (0f, 0f, 0f));
				GameObject ScoreObject = (GameObject)Instantiate (Resources.Load ("ScoreCanvas"), transform.position, Quaternion.Euler (0f, 0f, 0f));
				ScoreObject.GetComponentInChildren<Text> ().text = KillScoreOfThis.ToString ();

				float DropCoin = Random.value;
				if (DropCoin <= 0.88f) {
					if (gameObject.activeInHierarchy) {
						StopCoroutine ("GenerateCoins");
						StartCoroutine ("GenerateCoins");
					}

				} else if(DropCoin <= 0.90f ) {
					Instantiate (Resources.Load ("DoubleBulletP"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.92f ) {
					Instantiate (Resources.Load ("MagnetP"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.95f) {
					Instantiate (Resources.Load ("TwoX"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.98f) {
					Instantiate (Resources.Load ("HealthP"),transform.position, transform.rotation);
				} else{
					Instantiate (Resources.Load ("BoostP"),transform.position, transform.rotation);
				}

				if (transform.position.x == -4.1f) {
					EnemyVehiclePooling.instance.DestroyVehicle (1);
				} else if (transform.position.x == -1.35f) {
					EnemyVehiclePooling.instance.DestroyVehicle (2);
				} else if (transform.position.x == 1.35f) {
					EnemyVehiclePooling.instance.DestroyVehicle (3);
				} else if (transform.position.x == 4.1f) {
					EnemyVehiclePooling.instance.DestroyVehicle (4);
				}
				playui.UpdateKillScore (KillScoreOfThis);
			}
		} 
		else if (other.CompareTag ("DBullet")) {
			BulletPooling.instance.DestroyDroneBulletToPooled (other.gameObject);

			if (VehicleLifefillimage.enabled == false) {
				VehicleLifefillimage.enabled = true;
			}

			// Drone damage comes in pairs of CurrentDrone values: 1–2 deal 2, 3–4 deal 3, up to
			// 9–10 dealing 6. Any other value deals nothing.
			if (PlayerPrefs.GetInt ("CurrentDrone") == 1 || PlayerPrefs.GetInt ("CurrentDrone") == 2) {
				bulletshits = bulletshits - 2;
			} else if ( PlayerPrefs.GetInt ("CurrentDrone") == 3 || PlayerPrefs.GetInt ("CurrentDrone") == 4) {
				bulletshits = bulletshits - 3;
			} else if (PlayerPrefs.GetInt ("CurrentDrone") == 5 || PlayerPrefs.GetInt ("CurrentDrone") == 6) {
				bulletshits = bulletshits - 4;
			} else if (PlayerPrefs.GetInt ("CurrentDrone") == 7 || PlayerPrefs.GetInt ("CurrentDrone") == 8) {
				bulletshits = bulletshits - 5;
			} else if (PlayerPrefs.GetInt ("CurrentDrone") == 9 || PlayerPrefs.GetInt ("CurrentDrone") == 10 ) {
				bulletshits = bulletshits - 6;
			}


			VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;


			if (bulletshits <= 0) {

				spriterenderer.enabled = false;
				boxcollider2d.enabled = false;
				Instantiate (Resources.Load ("Explosion2"), transform.position, Quaternion.Euler (0f, 0f, 0f));
				GameObject ScoreObject = (GameObject)Instantiate (Resources.Load ("ScoreCanvas"), transform.position, Quaternion.Euler (0f, 0f, 0f));
				ScoreObject.GetComponentInChildren<Text> ().text = KillScoreOfThis.ToString ();


				float DropCoin = Random.value;
				if (DropCoin <= 0.88f) {
					if (gameObject.activeInHierarchy) {
						StopCoroutine ("GenerateCoins");
						StartCoroutine ("GenerateCoins");
					}

				} else if(DropCoin <= 0.90f ) {
					Instantiate (Resources.Load ("DoubleBulletP"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.92f ) {
					Instantiate (Resources.Load ("MagnetP"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.95f) {
					Instantiate (Resources.Load ("TwoX"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.98f) {
					Instantiate (Resources.Load ("HealthP"),transform.position, transform.rotation);
				} else{
					Instantiate (Resources.Load ("BoostP"),transform.position, transform.rotation);
				}

				if (transform.position.x == -4.1f) {
					EnemyVehiclePooling.instance.DestroyVehicle (1);
				} else if (transform.position.x == -1.35f) {
					EnemyVehiclePooling.instance.DestroyVehicle (2);
				} else if (transform.position.x == 1.35f) {
					EnemyVehiclePooling.instance.DestroyVehicle (3);
				} else if (transform.position.x == 4.1f) {
					EnemyVehiclePooling.instance.DestroyVehicle (4);
				}

				playui.UpdateKillScore (KillScoreOfThis);
			}
		}
		else if (other.CompareTag ("Boost")) {
			if (VehicleLifefillimage.enabled == false) {
				VehicleLifefillimage.enabled = true;
			}

			// Contact with a Boost collider kills the vehicle outright, whatever its remaining
			// health.
			bulletshits = 0;

			VehicleLifefillimage.fillAmount = bulletshits / DestroyMeAfterBullets;

				spriterenderer.enabled = false;
				boxcollider2d.enabled = false;
				Instantiate (Resources.Load ("Explosion2"), transform.position, Quaternion.Euler (0f, 0f, 0f));
				GameObject ScoreObject = (GameObject)Instantiate (Resources.Load ("ScoreCanvas"), transform.position, Quaternion.Euler (0f, 0f, 0f));
				if (playui.TwoXIsOn == false) {
					ScoreObject.GetComponentInChildren<Text> ().color = Color.yellow;
					ScoreObject.GetComponentInChildren<Text> ().text = KillScoreOfThis.ToString ();
				} else {
					ScoreObject.GetComponentInChildren<Text> ().color = Color.red;

					ScoreObject.GetComponentInChildren<Text> ().text = "2X\n" + (KillScoreOfThis + KillScoreOfThis).ToString ();
				}

				// This table leaves out BoostP: coins 88%, then DoubleBulletP, MagnetP, TwoX and
				// HealthP at 3% each.
				float DropCoin = Random.value;
				if (DropCoin <= 0.88f) {
					if (gameObject.activeInHierarchy) {
						StopCoroutine ("GenerateCoins");
						StartCoroutine ("GenerateCoins");
					}

				} else if(DropCoin <= 0.91f ) {
					Instantiate (Resources.Load ("DoubleBulletP"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.94f ) {
					Instantiate (Resources.Load ("MagnetP"),transform.position, transform.rotation);
				} else 	if(DropCoin <= 0.97f) {
					Instantiate (Resources.Load ("TwoX"),transform.position, transform.rotation);
				}  else{
					Instantiate (Resources.Load ("HealthP"),transform.position, transform.rotation);
				}

				if (transform.position.x == -4.1f) {
					EnemyVehiclePooling.instance.DestroyVehicle (1);
				} else if (transform.position.x == -1.35f) {
					EnemyVehiclePooling.instance.DestroyVehicle (2);
				} else if (transform.position.x == 1.35f) {
					EnemyVehiclePooling.instance.DestroyVehicle (3);
				} else if (transform.position.x == 4.1f) {					
					EnemyVehiclePooling.instance.DestroyVehicle (4);
				}
				playui.UpdateKillScore (KillScoreOfThis);
		}
	}

	/// <summary>
	/// Invoked 1.5 s after a Player collision to end the upward push.
	/// </summary>
	void AdjustSpeed()
	{
		speed = Speed;
	}

	/// <summary>
	/// Uses the same exact-x lane mapping as the kill paths. It runs after contact with a
	/// RemoveVehicle collider.
	/// </summary>
	void DestroyMe()
	{
		if (transform.position.x == -4.1f) {
			EnemyVehiclePooling.instance.DestroyVehicle (1);
		} else if (transform.position.x == -1.35f) {
			EnemyVehiclePooling.instance.DestroyVehicle (2);
		} else if (transform.position.x == 1.35f) {
			EnemyVehiclePooling.instance.DestroyVehicle (3);
		} else if (transform.position.x == 4.1f) {
			EnemyVehiclePooling.instance.DestroyVehicle (4);
		}
	}
	/// <summary>
	/// Spawns every coin in the first frame and ends at yield break. VehicleNumber 1 gives one coin
	/// at the centre, 2 to 4 give that many coins, and any other value gives 4. Each scattered coin
	/// lands within ±0.7 of the position on both axes.
	/// </summary>
	IEnumerator GenerateCoins()
	{
		if (VehicleNumber == 1)
        {
            Instantiate(Resources.Load("NCoinP"), transform.position, transform.rotation);
        }
		else if(VehicleNumber == 2)
		{
			for (int i = 1; i <= 2; i++)
			{
				Debug.Log (i);
				Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x - 0.7f,transform.position.x + 0.7f),Random.Range(transform.position.y - 0.7f,transform.position.y + 0.7f)), transform.rotation);
			}
		}
		else if(VehicleNumber == 3)
		{
			for (int i = 1; i <= 3; i++)
			{
                Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x - 0.7f, transform.position.x + 0.7f), Random.Range(transform.position.y - 0.7f, transform.position.y + 0.7f)), transform.rotation);

            }
		}
		else if(VehicleNumber == 4)
		{
			for (int i = 1; i <= 4; i++)
			{
                Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x - 0.7f, transform.position.x + 0.7f), Random.Range(transform.position.y - 0.7f, transform.position.y + 0.7f)), transform.rotation);
            }
		}
		else
		{
			for (int i = 1; i <= 4; i++)
			{
                Instantiate(Resources.Load("NCoinP"), new Vector2(Random.Range(transform.position.x - 0.7f, transform.position.x + 0.7f), Random.Range(transform.position.y - 0.7f, transform.position.y + 0.7f)), transform.rotation);

            }
		}
		yield break;
	}
}
