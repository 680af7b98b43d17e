using UnityEngine;

public class JumpScene: MonoBehaviour {
	public int scene_index;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Loads the scene at scene_index in the build settings list.
	/// </summary>
	public void ChangeScene(){
		print("SceneChange:"+scene_index);
		Application.LoadLevel(scene_index);
	}
}
