/*
 * Hides its own GameObject whenever its public OffAnim method is called.
 */
using UnityEngine;

public class DeActivate : MonoBehaviour {

	public void OffAnim()
	{
		gameObject.SetActive (false);
	}
	
}
