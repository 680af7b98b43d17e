using UnityEngine;

public class Drone : MonoBehaviour {

	private Transform target;
	PlayUi pui;


	// Use this for initialization
	void Start () {
	
		target=GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {

		if (target.position.x >= -3) {
			// Closes half the gap each frame toward 1.5 units left of the player, keeping its own
			// y.
			transform.position = Vector2.Lerp(transform.position, new Vector2(target.position.x - 1.5f,transform.position.y),0.5f);
		} else {
			transform.position = new Vector2(-4.24f,transform.position.y);		
		}
	}
}
