/*
 * Draws a beam from the parent's position in a direction fixed at Start, lengthening each frame
 * while its width shrinks. Parent localScale.z scales the length and localScale.x scales the
 * width.
 */
using UnityEngine;

public class ShotParticle_Scale : MonoBehaviour {

	LineRenderer 	LR;
	float 			width;
	float 			length;
	float 			time;
	Vector3 			forwad;

	// Use this for initialization
	void Start () {
		LR = transform.GetComponent<LineRenderer>();
		width = 1.0f;
		length = 0;
		time = 0;
		forwad = transform.forward;
		
		Quaternion quat = transform.parent.rotation;
		Vector3 	dir = quat * forwad;
		LR.SetPosition(0, transform.parent.position);
		LR.SetPosition(1, transform.parent.position + dir * transform.parent.localScale.z * length);
		LR.SetWidth(transform.parent.localScale.x * width, transform.parent.localScale.x * width);
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion quat = transform.parent.rotation;
		Vector3 	dir = quat * forwad;
		LR.SetPosition(0, transform.parent.position);
		LR.SetPosition(1, transform.parent.position + dir * transform.parent.localScale.z * length);
		LR.SetWidth(transform.parent.localScale.x * width, transform.parent.localScale.x * width);

		// Lerp clamps t at 1, and t is time squared. Width therefore stays near 1 at first and
		// reaches 0 once time hits about 1, roughly 20 frames in.
		width = Mathf.Lerp(width, 0, time*time);
		length += 0.1125f;
		time += 0.05f;
	}
}
