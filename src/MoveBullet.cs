/*
 * Moves the object along its own up axis at BulletSpeed units per second.
 */
using UnityEngine;

public class MoveBullet : MonoBehaviour {
    private Rigidbody2D rb2d;
    public float BulletSpeed = 15f;
    void Start()
    {
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each step moves
        // BulletSpeed times that.
        transform.Translate(Vector2.up * Time.deltaTime * BulletSpeed, Space.Self);
    }
}
