using UnityEngine;

public class SceneMaster : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
		
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Called only when this object's CharacterController hits a collider while moving.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit) {
		if (hit.gameObject.tag == "SceneChanger") {
			print ("SceneChanger_Detected");
			JumpScene j = hit.transform.GetComponent<JumpScene>();
			if(j != null){
				j.ChangeScene();
			}
		}
	}
}
