using UnityEngine;

/// <summary>
/// Holds only the public bEnd flag; Start and Update do nothing.
/// </summary>
public class ShotBase : MonoBehaviour {

	public bool		bEnd;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
