using UnityEngine;

public class MouseTgt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		var point = Camera.main.ScreenPointToRay(Input.mousePosition);
		var lay = point.direction.normalized;
		// Faces along the ray from the camera through the cursor.
		transform.LookAt(transform.position + lay*16);
	}
}
