using UnityEngine;

public class GetColor_Flash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		BeamParam bp = transform.root.gameObject.GetComponent<BeamParam>();

		SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
		sr.color = bp.BeamColor;

		Light l = gameObject.GetComponent<Light>();
		l.color = bp.BeamColor;
		// Scales the light's existing range rather than replacing it, once at start.
		l.range *= bp.Scale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
