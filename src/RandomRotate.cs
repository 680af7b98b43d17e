using UnityEngine;

public class RandomRotate : MonoBehaviour {

	float rot;
	float add_rot;

	// Use this for initialization
	void Start () {
		rot = Random.value * 360;
		// Integer overload, so add_rot is a whole number, 720 to 3599.
		add_rot = Random.Range(720,3600);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,0,rot);
		
		rot += add_rot;
	}
}
