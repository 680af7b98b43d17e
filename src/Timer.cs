using UnityEngine;
using System.Collections;

/// <summary>
/// Game-over countdown. Each time its object is shown it counts CountdownSeconds of real time (the
/// game is paused at timeScale 0 then) and hands over to the score tally once.
/// </summary>
public class Timer : MonoBehaviour {

	public float CountdownSeconds = 5f;

	void OnEnable () {
		StartCoroutine ("CountDown");
	}

	IEnumerator CountDown () {
		// Hiding the object stops this coroutine, so a revive choice cancels the hand-over.
		yield return new WaitForSecondsRealtime (CountdownSeconds);
		PlayUi pui = (PlayUi)FindObjectOfType (typeof(PlayUi));
		pui.OnAdTimeOver ();
	}
}
