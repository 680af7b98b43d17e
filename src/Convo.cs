/*
 * Plays one two-part level-complete conversation chosen by the saved PlayerPrefs key "CL".
 * firstCall shows the panel and starts the matching convo coroutine, which types an enemy line one
 * letter at a time and advances CL. The matching ButtonN stops that coroutine and starts btnN,
 * which swaps the enemy for the player and types the reply. GoButon hides the panel. Conversation
 * k (1 to 6) reads dialogues[2k-2] and then dialogues[2k-1], so the array needs at least 12
 * entries.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Convo : MonoBehaviour {
	public GameObject levelCompleteConvoPanel;
		
	public GameObject enemy;
	public GameObject player;
	/// <summary>
	/// The typing coroutines copy each entry's text into story, clear it, and rebuild it one
	/// character at a time.
	/// </summary>
	public Text[] dialogues;
	/// <summary>
	/// Shared buffer for the line being typed. ButtonN stops the convo coroutine before btnN
	/// overwrites this buffer with the reply.
	/// </summary>
	string story;
	AudioSource audio;

	public GameObject B1;
	public GameObject B2;
	public GameObject B3;
	public GameObject B4;
	public GameObject B5;
	public GameObject B6;
	public GameObject goButton;

	PlayUi pui;


	// Use this for initialization
	void Start () {
		pui= (PlayUi)FindObjectOfType (typeof(PlayUi)); 
		// Everything starts hidden. The typing coroutines and buttons reveal only the pieces their
		// step needs.
		foreach(Text dialogue in dialogues)
		{
			dialogue.gameObject.SetActive(false);
		}
		enemy.SetActive (false);
		player.SetActive (false);
		B1.SetActive (false);
		B2.SetActive (false);
		B3.SetActive (false);
		B4.SetActive (false);
		B5.SetActive (false);
		B6.SetActive (false);
		goButton.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void firstCall(){
		levelCompleteConvoPanel.SetActive (true);
		// CL counts conversations already played. For example, with CL at 2, thirdConvo runs and
		// stores 3, so the next call plays fourthConvo. Values outside 0 to 5 start nothing,
		// leaving the panel shown with no dialogue.
		if (PlayerPrefs.GetInt ("CL") == 0) {

			// Started by name so ButtonN can stop it with StopCoroutine(string), which only
			// affects coroutines started through the string overload.
			StartCoroutine("firstConvo");
		
		} else if (PlayerPrefs.GetInt ("CL") == 1) {
		
			StartCoroutine("secondConvo");
		}
		else if (PlayerPrefs.GetInt ("CL") == 2) {
			
			StartCoroutine("thirdConvo");
		}
		else if (PlayerPrefs.GetInt ("CL") == 3) {
			
			StartCoroutine("fourthConvo");
		}
		else if (PlayerPrefs.GetInt ("CL") == 4) {
			
			StartCoroutine("fifthConvo");
		}
		else if (PlayerPrefs.GetInt ("CL") == 5) {
			
			StartCoroutine("sixthConvo");
		}
	}

	public void GoButon(){
		levelCompleteConvoPanel.SetActive(false);
	}

		IEnumerator firstConvo(){
	enemy.SetActive (true);
		dialogues[0].gameObject.SetActive(true);
		story=dialogues [0].text;
		dialogues [0].text = string.Empty;
		// CL is saved before typing begins, so it advances even if B1 is pressed before the line
		// finishes.
		PlayerPrefs.SetInt("CL",PlayerPrefs.GetInt("CL")+1);
		// Each character waits 0.01 s of scaled time, so a 50-character line takes at least half a
		// second. B1 appears with the first character, letting the player skip the rest.
		foreach (char letter in story) {

			dialogues[0].text+=letter;
			B1.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}

		}

	public void Button1() {
		// Cuts the typing off mid-line if it is still running. btn1 then clears the partial text.
		StopCoroutine ("firstConvo");
		StartCoroutine ("btn1");
	}
	IEnumerator btn1(){

		B1.SetActive (false);
		dialogues [0].gameObject.SetActive (false);
		dialogues [0].text = string.Empty;
		enemy.SetActive (false);
		// Speakers swap: the enemy line and enemy object go away before the player's reply is
		// typed into dialogues[1].
		player.SetActive (true);
		
		dialogues [1].gameObject.SetActive (true);
		story=dialogues [1].text;
		dialogues [1].text = string.Empty;
		foreach (char letter in story) {
			
			dialogues[1].text+=letter;
			// goButton appears with the first reply character, so it can be pressed while typing
			// continues.
			goButton.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
	}


	/// <summary>
	/// Same steps as firstConvo, using dialogues[2] and B2.
	/// </summary>
	IEnumerator secondConvo(){
		enemy.SetActive (true);
		dialogues[2].gameObject.SetActive(true);
		story=dialogues [2].text;
		dialogues [2].text = string.Empty;
		PlayerPrefs.SetInt("CL",PlayerPrefs.GetInt("CL")+1);
		foreach (char letter in story) {
			
			dialogues[2].text+=letter;
			B2.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
		
	}
	
	public void Button2() {
		StopCoroutine ("secondConvo");
		StartCoroutine ("btn2");
	}
	/// <summary>
	/// Same steps as btn1, hiding dialogues[2] and typing dialogues[3].
	/// </summary>
	IEnumerator btn2(){
		
		B2.SetActive (false);
		dialogues [2].gameObject.SetActive (false);
		dialogues [2].text = string.Empty;
		enemy.SetActive (false);
		player.SetActive (true);
		
		dialogues [3].gameObject.SetActive (true);
		story=dialogues [3].text;
		dialogues [3].text = string.Empty;
		foreach (char letter in story) {
			
			dialogues[3].text+=letter;
			// goButton shows after the first letter's wait.
			yield return new WaitForSeconds (0.01f);
			goButton.SetActive(true);
		}
	}

	/// <summary>
	/// Same steps as firstConvo, using dialogues[4] and B3.
	/// </summary>
	IEnumerator thirdConvo(){
		enemy.SetActive (true);
		dialogues[4].gameObject.SetActive(true);
		story=dialogues [4].text;
		dialogues [4].text = string.Empty;
		PlayerPrefs.SetInt("CL",PlayerPrefs.GetInt("CL")+1);
		foreach (char letter in story) {
			
			dialogues[4].text+=letter;
			B3.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
		
	}
	
	public void Button3() {
		StopCoroutine ("thirdConvo");
		StartCoroutine ("btn3");
	}
	IEnumerator btn3(){
		
		B3.SetActive (false);
		dialogues [4].gameObject.SetActive (false);
		dialogues [4].text = string.Empty;
		enemy.SetActive (false);
		player.SetActive (true);
		
		dialogues [5].gameObject.SetActive (true);
		story=dialogues [5].text;
		dialogues [5].text = string.Empty;
		foreach (char letter in story) {
			
			dialogues[5].text+=letter;
			goButton.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
	}

	/// <summary>
	/// Same steps as firstConvo, using dialogues[6] and B4.
	/// </summary>
	IEnumerator fourthConvo(){
		enemy.SetActive (true);
		dialogues[6].gameObject.SetActive(true);
		story=dialogues [6].text;
		dialogues [6].text = string.Empty;
		PlayerPrefs.SetInt("CL",PlayerPrefs.GetInt("CL")+1);
		foreach (char letter in story) {
			
			dialogues[6].text+=letter;
			B4.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
		
	}
	
	public void Button4() {
		StopCoroutine ("fourthConvo");
		StartCoroutine ("btn4");
	}
	IEnumerator btn4(){
		
		B4.SetActive (false);
		dialogues [6].gameObject.SetActive (false);
		dialogues [6].text = string.Empty;
		enemy.SetActive (false);
		player.SetActive (true);
		
		dialogues [7].gameObject.SetActive (true);
		story=dialogues [7].text;
		dialogues [7].text = string.Empty;
		foreach (char letter in story) {
			
			dialogues[7].text+=letter;
			goButton.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
	}

	
	/// <summary>
	/// Same steps as firstConvo, using dialogues[8] and B5.
	/// </summary>
	IEnumerator fifthConvo(){
		enemy.SetActive (true);
		dialogues[8].gameObject.SetActive(true);
		story = dialogues [8].text;
		dialogues [8].text = string.Empty;
		PlayerPrefs.SetInt("CL",PlayerPrefs.GetInt("CL")+1);
		foreach (char letter in story) {
			
			dialogues[8].text+=letter;
			B5.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
		
	}
	
	public void Button5() {
		StopCoroutine ("fifthConvo");
		StartCoroutine ("btn5");
	}
	IEnumerator btn5(){
		
		B5.SetActive (false);
		dialogues [8].gameObject.SetActive (false);
		dialogues [8].text = string.Empty;
		enemy.SetActive (false);
		player.SetActive (true);
		
		dialogues [9].gameObject.SetActive (true);
		story = dialogues [9].text;
		dialogues [9].text = string.Empty;
		foreach (char letter in story) {
			
			dialogues[9].text+=letter;
			goButton.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
	}

	/// <summary>
	/// Same steps as firstConvo, using dialogues[10] and B6.
	/// </summary>
	IEnumerator sixthConvo(){
		enemy.SetActive (true);
		dialogues[10].gameObject.SetActive(true);
		story = dialogues [10].text;
		dialogues [10].text = string.Empty;
		PlayerPrefs.SetInt("CL",PlayerPrefs.GetInt("CL")+1);
		foreach (char letter in story) {
			
			dialogues[10].text+=letter;
			B6.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
		
	}
	
	public void Button6() {
		StopCoroutine ("sixthConvo");
		StartCoroutine ("btn6");
	}
	/// <summary>
	/// Last reply in the sequence: hides dialogues[10] and types dialogues[11].
	/// </summary>
	IEnumerator btn6(){
		
		B6.SetActive (false);
		dialogues [10].gameObject.SetActive (false);
		dialogues [10].text = string.Empty;
		enemy.SetActive (false);
		player.SetActive (true);
		
		dialogues [11].gameObject.SetActive (true);
		story = dialogues [11].text;
		dialogues [11].text = string.Empty;
		foreach (char letter in story) {
			
			dialogues[11].text+=letter;
			goButton.SetActive(true);
			yield return new WaitForSeconds (0.01f);
		}
	}


}
