/*
 * Moves the object along its local down axis at BulletSpeed units per second.
 */
using UnityEngine;

public class EnemyBulletSpeed : MonoBehaviour
{
	public float	BulletSpeed = 15.0f;
	
	void Start ()
	{	
	}

	void FixedUpdate ()
	{
		gameObject.transform.Translate( Vector2.down * Time.deltaTime  * BulletSpeed, Space.Self );

	}
}
