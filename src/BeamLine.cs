using UnityEngine;

/// <summary>
/// Draws a beam with its LineRenderer from this object along its forward axis. The beam grows by
/// AnimationSpd each frame up to MaxLength and is StartSize wide.
/// </summary>
public class BeamLine : MonoBehaviour {

	public Color BeamColor = Color.white;
	public float StartSize = 1.0f;
	public float AnimationSpd = 0.1f;
	public float MaxLength = 16.0f;

	LineRenderer line;
	float NowLength;

	// Use this for initialization
	void Start () {
		line = GetComponent<LineRenderer>();
	}

	// Update is called once per frame
	void Update () {
		NowLength = Mathf.Min(NowLength + AnimationSpd, MaxLength);
		line.SetPosition(0, transform.position);
		line.SetPosition(1, transform.position + transform.forward * NowLength);
		line.SetWidth(StartSize, StartSize);
		line.startColor = BeamColor;
		line.endColor = BeamColor;
	}
}
