/*
 * Drags the car with the mouse or a touch, easing it toward the pointer's recent motion. The car
 * is kept inside a fixed rectangle and moves steadily upward each frame.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    float R_delta;
    Vector3 s_pos;
    /// <summary>
    /// Seconds between resets of the drag reference point; shorter values make the target follow
    /// only the most recent pointer motion.
    /// </summary>
    public float R_time = 0.01f;

    Rigidbody2D rb2D;

    float speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        float V_delta = 1.5f;

        if (Input.GetMouseButtonDown(0))
        {
            // A new press sets the reference point, so the car does not jump toward the pointer's
            // earlier position.
            s_pos = Input.mousePosition;
            R_delta = 0;
        }

        if (Input.GetMouseButton(0))
        {
            R_delta += Time.deltaTime;
            // This is the screen-space pixel offset since the reference point, added as-is to the
            // world position to form the target.
            Vector3 clampPosition = Input.mousePosition - s_pos;
            Vector3 finalPosition = transform.position + clampPosition;

            if (R_delta >= R_time)
            {
                s_pos = Input.mousePosition;
                R_delta = 0;
            }

            // t is deltaTime / 1.5; at 60 fps that is about 0.011, so each frame closes roughly 1%
            // of the horizontal gap.
            rb2D.position = Vector2.Lerp(rb2D.position, new Vector2(finalPosition.x,rb2D.position.y), Time.deltaTime / V_delta);
            // The second ease does the same for y, so vertical drag moves the car up and down.
            rb2D.position = Vector2.Lerp(rb2D.position, new Vector2(rb2D.position.x,finalPosition.y), Time.deltaTime / V_delta);
        }

        // The clamps hold x within -3.34 to 3.34 and y within -8 to 7, whether or not the pointer
        // is pressed.
        if (rb2D.position.x < -3.34f)
        {
            rb2D.position = new Vector2(-3.34f, rb2D.position.y);
        }

        if (rb2D.position.x > 3.34f)
        {
            rb2D.position = new Vector2(3.34f, rb2D.position.y);
        }

        if (rb2D.position.y < -8f)
        {
            rb2D.position = new Vector2(rb2D.position.x, -8f);
        }

        if (rb2D.position.y > 7f)
        {
            rb2D.position = new Vector2(rb2D.position.x, 7f);
        }

        // The upward step of one unit per second is applied after the clamps, so this frame's step
        // is not clamped.
        transform.position = new Vector2(transform.position.x, transform.position.y + Time.deltaTime * speed);
    }
}
