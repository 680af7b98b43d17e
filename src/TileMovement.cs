/*
 * Moves the tile down each physics step at 5 units per second, or 25 while GameManager.BoostIsOn
 * is true.
 */
using UnityEngine;

public class TileMovement : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private float speed = 5f;
    // Use this for initialization
    void Start ()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate ()
    {

        if (GameManager.BoostIsOn == false)
        {
            rb2d.velocity = Vector2.up * -speed;
        }
        else
        {
            // Boost speed is fixed here and ignores the speed field.
            rb2d.velocity = Vector2.up * -25f;
        }
    }
}
