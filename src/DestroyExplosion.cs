/*
 * Destroys its own GameObject one second after Start, through Des.
 */
using UnityEngine;

public class DestroyExplosion : MonoBehaviour
{
    void Start ()
    {
        Invoke ("Des",1f);
    }

	public void Des ()
    {
        Destroy (gameObject);
    }
	
}
