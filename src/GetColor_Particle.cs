using UnityEngine;

public class GetColor_Particle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ParticleSystem ps = gameObject.GetComponent<ParticleSystem>();

		ps.startColor = transform.root.gameObject.GetComponent<BeamParam>().BeamColor;
		// Multiplies the prefab's own start size by the root object's shared Scale.
		ps.startSize *= transform.root.gameObject.GetComponent<BeamParam>().Scale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
