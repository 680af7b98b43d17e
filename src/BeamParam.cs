using UnityEngine;

/// <summary>
/// Beam settings kept on an effect's root object; the GetColor_* scripts below it read them at
/// Start.
/// </summary>
public class BeamParam : MonoBehaviour {

	public Color BeamColor = Color.white;
	public float Scale = 1.0f;
	public float AnimationSpd = 0.1f;
	public float MaxLength = 16.0f;
}
