using UnityEngine;

/// <summary>
/// Both Start and Update are empty, so it does nothing at runtime.
/// </summary>
public class ShooterRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
