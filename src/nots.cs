/*
 * When the stored IsMainTutorial value is "Yes", waits ten seconds and schedules a repeating local
 * notification.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class nots : MonoBehaviour {



	void Start ()
	{
		if (PlayerPrefs.GetString ("IsMainTutorial").Equals ("Yes")) {
			StartCoroutine ("SendNotification");
		}
		
	}

	IEnumerator SendNotification()
	{
		yield return new WaitForSeconds(10);
		LocalNotification.SendRepeatingNotification(1, 5000, 5 * 60 * 60 * 1000, "Helicopter Strike", "The Universe at it's stake come and save the universe from enemies.", new Color32 (0xFF, 0x44, 0x44, 0xFF), true, true, true, string.Empty, null, "default", new LocalNotification.Action[0]);
		// Clearing the flag here stops later starts from scheduling the notification again.
		PlayerPrefs.SetString ("IsMainTutorial", "No");
		GameManager.WelcomeBack="No";
	}


}
