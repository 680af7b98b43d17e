/*
 * Moves the player's vehicle from a UI slider and fires its weapons while the slider is held.
 * Start loads saved upgrade choices from PlayerPrefs into fields. OnDown starts repeating fire
 * methods picked by the main weapon level, plus the top gun and drone timers. OnUp cancels that
 * same set and drops time to 0.4. While touched, OnChe sends each slider change as a delta to
 * PlayerManager.PlayerPosition. The fire methods draw bullets from BulletPooling, mostly through
 * ins, and BulletShootsCo swaps in the wider bullet pattern for a while.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSliderMovement : MonoBehaviour {
	Slider PlayerMovementSlider;
	PlayerManager playermanager;
	private PlayUi pui;
	private Convo con;
	Animator ChildCarAnimator;
	/// <summary>
	/// old holds the slider value seen by the last touched OnChe, and sender is the difference from
	/// it.
	/// </summary>
	float origion, sender, old;
	bool touched, next;
	/// <summary>
	/// Seconds that BulletShootsCo keeps the wider pattern; Start replaces this default with the
	/// saved upgrade level plus 2, so level 3 gives 5 seconds.
	/// </summary>
	private float doublebulletstime = 4f;
	/// <summary>
	/// 1 selects each fire method's normal pattern and 2 its wider one; any other value leaves only
	/// the side weapon shots.
	/// </summary>
	private int BulletShoots = 1;
	/// <summary>
	/// OnDown maps 1–4, 5–7 and 8–10 to single, double and triple fire; any other value starts no
	/// main gun, though top gun and drone still run.
	/// </summary>
	private int CurrentWeapon = 1;
	AudioSource FireAudio;
	public AudioClip BulletClip;
	public AudioClip MachinegunClip;

	/// <summary>
	/// Blocks a second OnDown from stacking another set of InvokeRepeating timers before OnUp
	/// clears them.
	/// </summary>
	private bool IsPressed;
	private bool IsSideWeaponUnlocked;
	private bool IsTopGunUnLocked;
	private bool IsDrone;

	/// <summary>
	/// Looked up only when a drone is saved, and read by DroneFiring, which runs only when IsDrone
	/// is true.
	/// </summary>
	private Transform dronefordronebulletposition;

	public bool slow;


	// Use this for initialization
	void Start () {
		PlayerMovementSlider = GetComponent<Slider> ();
		pui = FindObjectOfType (typeof(PlayUi)) as PlayUi;
		con = FindObjectOfType (typeof(Convo)) as Convo;
		playermanager = FindObjectOfType (typeof(PlayerManager)) as PlayerManager;
		int c = PlayerPrefs.GetInt ("CurrentCar");
		FireAudio = GetComponent<AudioSource>();
		// PlayerPrefs.GetInt returns 0 for a missing key, so no saved drone means no tag lookup
		// and no drone fire.
		if (PlayerPrefs.GetInt ("CurrentDrone") != 0) {
			dronefordronebulletposition = GameObject.FindGameObjectWithTag ("Drone").transform;
			IsDrone = true;
		} else {
			IsDrone = false;
		}

		// The saved upgrade is stored one higher than the range used here; for example, a saved 6
		// becomes 5, which selects DoubleFiring.
		CurrentWeapon = PlayerPrefs.GetInt ("CurrentMainWeaponUpgrade") - 1;

		// If any one of the eight side weapon flags reads "Yes", the side shots unlock; none of
		// the checks set the field back to false.
		if (PlayerPrefs.GetString ("IsSideWeaponUpgraded").Equals ("Yes")) {
			IsSideWeaponUnlocked = true;
		}
		if(PlayerPrefs.GetString("IsSideWeaponUpgraded2").Equals("Yes"))
		{
				IsSideWeaponUnlocked = true;
		}
		if(PlayerPrefs.GetString("IsSideWeaponUpgraded3").Equals("Yes"))
		{
				IsSideWeaponUnlocked = true;
		}
		if(PlayerPrefs.GetString("IsSideWeaponUpgraded4").Equals("Yes"))
		{
				IsSideWeaponUnlocked = true;
		}
		if(PlayerPrefs.GetString("IsSideWeaponUpgraded5").Equals("Yes"))
		{
				IsSideWeaponUnlocked = true;
		}
		if(PlayerPrefs.GetString("IsSideWeaponUpgraded6").Equals("Yes"))
		{
				IsSideWeaponUnlocked = true;
		}
		if(PlayerPrefs.GetString("IsSideWeaponUpgraded7").Equals("Yes"))
		{
				IsSideWeaponUnlocked = true;
		}
		if(PlayerPrefs.GetString("IsSideWeaponUpgraded8").Equals("Yes"))
		{
				IsSideWeaponUnlocked = true;
		}
		if (PlayerPrefs.GetString ("IsTopGunUpgraded").Equals ("Yes")) {
			IsTopGunUnLocked = true;
		}
		// GetInt gives an int, and adding 2f makes the sum a float duration.
		doublebulletstime = PlayerPrefs.GetInt ("CurrentDoubleBulletsPickupUpgrade")+2f;
	}

	public void OnDown()
	{
		// Touches are ignored while the conversation panel is showing; otherwise time goes back to
		// normal speed before firing starts.
		if (pui.convoPanel.activeInHierarchy == false) {
				Time.timeScale = 1;
			if (!IsPressed) {
				IsPressed = true;
				touched = true;

				// The first shot comes 0.1 s after the press, then one every 0.1 s, all in scaled
				// time.
				if (CurrentWeapon == 1 || CurrentWeapon == 2 || CurrentWeapon == 3 || CurrentWeapon == 4) {
					InvokeRepeating ("Firing", 0.1f, 0.1f);

				} else if (CurrentWeapon == 5 || CurrentWeapon == 6 || CurrentWeapon == 7) {
					InvokeRepeating ("DoubleFiring", 0.1f, 0.1f);
				} else if (CurrentWeapon == 8 || CurrentWeapon == 9 || CurrentWeapon == 10) {
					InvokeRepeating ("TrippleFiring", 0.1f, 0.1f);
				}
				if (IsTopGunUnLocked) {
					// The top gun fires its first shot after 1 s, then every 2 s while held.
					InvokeRepeating ("MachineGunFiring", 1f, 2f);
				}
				if (IsDrone) {
					InvokeRepeating ("DroneFiring", 0.1f, 0.5f);
				}
			}
		}
	}

	/// <summary>
	/// OnUp must cancel the same method names OnDown started. CurrentWeapon and the unlock flags
	/// are set only in Start, so both sides pick the same branches.
	/// </summary>
	public void OnUp()
	{
		// Slow motion applies only during play with no conversation open. OnDown restores the
		// speed.
		if (pui.PlayPanel.activeInHierarchy && !pui.convoPanel.activeInHierarchy) {
			Time.timeScale = 0.4f;
		}
		touched = false;
		next = true;
		IsPressed = false;
		if (CurrentWeapon == 1 || CurrentWeapon == 2 || CurrentWeapon == 3 || CurrentWeapon == 4) {
			CancelInvoke ("Firing");
		
		} else if (CurrentWeapon == 5 || CurrentWeapon == 6 || CurrentWeapon == 7) {
			CancelInvoke ("DoubleFiring");
		} else if (CurrentWeapon == 8 || CurrentWeapon == 9 || CurrentWeapon == 10) {
			CancelInvoke ("TrippleFiring");
		}
		if (IsTopGunUnLocked) {
			CancelInvoke ("MachineGunFiring");
		}
		if (IsDrone) {
			CancelInvoke ("DroneFiring");
		}
	}

	/// <summary>
	/// Called on slider change. For example, old 0.40 and value 0.55 send a delta of 0.15. old is
	/// updated only while touched, so a change made while untouched is added to the next delta.
	/// </summary>
	public void OnChe()
	{
		if (touched) {

			float s = PlayerMovementSlider.value;
			sender = s - old;
			playermanager.PlayerPosition (sender);
			old = PlayerMovementSlider.value;

		}
	}

	/// <summary>
	/// Takes a regular bullet from the pool, places it and turns it on; a null means the pool has
	/// no free bullet, and that one shot is skipped.
	/// </summary>
	void ins(Vector2 pos, Quaternion q)
	{
		GameObject bullet = BulletPooling.instance.GetRegulerBulletToPooled();
		if (bullet == null)
			return;
		bullet.transform.position = new Vector2 (pos.x, pos.y);
		bullet.transform.rotation = q;
		bullet.SetActive (true);
	}
	/// <summary>
	/// Four-bullet spread: two outer shots 1.5 above the player, tilted -4 and +4 degrees about z,
	/// and two straight inner shots 0.6 above at ±0.15.
	/// </summary>
	void FiringPD()
	{
		int c = PlayerPrefs.GetInt ("CurrentCar");

		ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+1.5f),Quaternion.Euler(0,0,-4));
		ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x -0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+1.5f),Quaternion.Euler(0,0,4));
		ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.15f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.6f),Quaternion.Euler(0,0,0));
		ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.15f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.6f),Quaternion.Euler(0,0,0));
	
	}
	/// <summary>
	/// The first pool fetch only tests that a bullet is free; if none is, the whole volley is
	/// skipped. That fetched object is not activated here, and each ins call fetches its own.
	/// </summary>
	void TrippleFiring()
	{
		int c = PlayerPrefs.GetInt("CurrentCar");
		GameObject bullet = BulletPooling.instance.GetRegulerBulletToPooled ();
		if (bullet == null)
			return;
		if (BulletShoots == 1) {
			// Normal pattern: one center shot 1.1 above and two at x ±0.3, 0.5 above; the wider
			// pattern swaps these for four shots at ±0.15 and ±0.302.
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x,playermanager.GetComponent<Transform>().gameObject.transform.position.y+1.1f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.3f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.5f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.3f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.5f),Quaternion.Euler (0, 0, 0));
		} else if (BulletShoots == 2) {
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.15f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.6f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.15f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.6f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler (0, 0, 0));
		}   

		if (IsSideWeaponUnlocked) {
			// The side shots share the outer ±0.302 slots with the wider pattern but are mirrored
			// at -4 and +4 degrees, so both can spawn at one spot.
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler(0,0,-4));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler(0,0,4));
		}
	}
	/// <summary>
	/// Same structure as TrippleFiring, but the normal pattern is just the ±0.3 pair; the wider
	/// pattern gives the same four shots.
	/// </summary>
	void DoubleFiring()
	{
		int c = PlayerPrefs.GetInt("CurrentCar");
		GameObject bullet = BulletPooling.instance.GetRegulerBulletToPooled ();
		if (bullet == null)
			return;
		if (BulletShoots == 1) {
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.3f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.5f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.3f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.5f),Quaternion.Euler (0, 0, 0));
		} else if (BulletShoots == 2) {
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.15f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.6f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.15f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.6f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler (0, 0, 0));
		}

		if (IsSideWeaponUnlocked) {
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler(0,0,-4));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler(0,0,4));
		}

	}
	/// <summary>
	/// Normal pattern is one center shot 1.1 above the player; the wider pattern fires the ±0.3
	/// pair instead.
	/// </summary>
	void Firing()
	{
		int c = PlayerPrefs.GetInt("CurrentCar");
		GameObject bullet = BulletPooling.instance.GetRegulerBulletToPooled ();
		if (bullet == null)
			return;
		if (BulletShoots == 1) {
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x,playermanager.GetComponent<Transform>().gameObject.transform.position.y+1.1f),Quaternion.Euler (0, 0, 0));
		} else if (BulletShoots == 2) {
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.3f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.5f),Quaternion.Euler (0, 0, 0));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.3f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.5f),Quaternion.Euler (0, 0, 0));	
		}				

		if (IsSideWeaponUnlocked) {									
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x+0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler(0,0,-4));
			ins (new Vector2(playermanager.GetComponent<Transform>().gameObject.transform.position.x-0.302f,playermanager.GetComponent<Transform>().gameObject.transform.position.y+0.55f),Quaternion.Euler(0,0,4));
		}
	}
	/// <summary>
	/// Uses its own pool, places one bullet 2.2 above the player and leaves the pooled rotation as
	/// it is.
	/// </summary>
	void MachineGunFiring()
	{
		int c = PlayerPrefs.GetInt("CurrentCar");
			GameObject bullet = BulletPooling.instance.GetMachineGunBulletToPooled ();
			if (bullet == null)
				return;
			bullet.transform.position = new Vector2 (playermanager.GetComponent<Transform>().gameObject.transform.position.x, playermanager.GetComponent<Transform>().transform.position.y+2.2f);
			bullet.SetActive (true);
	}
	/// <summary>
	/// Spawns one unit above the drone, whose transform Start found by tag when a drone was saved.
	/// </summary>
	void DroneFiring()
	{
		int c = PlayerPrefs.GetInt("CurrentCar");
		GameObject bullet = BulletPooling.instance.GetDroneBulletToPooled ();
		if (bullet == null)
			return;
		bullet.transform.position = new Vector2 (dronefordronebulletposition.position.x, dronefordronebulletposition.position.y + 1f);
		bullet.SetActive (true);
	}
	/// <summary>
	/// Must be started with StartCoroutine. WaitForSeconds counts scaled time, so at the 0.4 slow
	/// motion a 5 second boost lasts 12.5 real seconds.
	/// </summary>
	public IEnumerator BulletShootsCo()
	{
		int c = PlayerPrefs.GetInt ("CurrentCar");
		BulletShoots = 2;
		yield return new WaitForSeconds (doublebulletstime);
		BulletShoots = 1;
	}
}
