/*
 * Moves an enemy with coroutines: unless PlayUi's convoPanel is showing at Start, it steps down to
 * y=6 and then sweeps left and right between x=-4.25 and x=4.25 without end. Each leg starts the
 * next by name, and the move and on flags gate which leg may run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestingEnemy : MonoBehaviour {

    private Rigidbody2D rBody;
    private PlayUi pui;

    private bool move;
    private bool on;


	// Use this for initialization
	void Start ()
    {
        rBody = GetComponent<Rigidbody2D>();
        pui = (PlayUi)FindObjectOfType(typeof(PlayUi));

        // If the panel is active at Start, no coroutine starts and the enemy never moves.
        if (!(pui.convoPanel.activeInHierarchy))
            StartCoroutine("ola");

    }
	

    IEnumerator ola()
    {
        if (this.transform.position.y > 6)
        {
            int i = 0;
            // Waits 0.01 seconds before each 0.1 drop; an enemy starting at or below y=6 skips the
            // descent and never starts patrolling.
            while (this.transform.position.y > 6)
            {
                Debug.Log("xx");
                yield return new WaitForSeconds(0.01f);
                 this.transform.position = new Vector2(this.transform.position.x, this.transform.position.y - 0.1f);

                i++;
            }
            move = true;
                StartCoroutine("leftmove"); 
        }
    }

    IEnumerator leftmove()
    {
        Debug.Log("a");
        if (move)
        {
            int i = 0;
            while(this.transform.position.x >= -4.25f)
            {
                this.transform.position = new Vector2(this.transform.position.x - 0.1f, this.transform.position.y);
                yield return new WaitForSeconds(0.01f);
                i++;
            }

            move = false;
            on = true;
            StartCoroutine("rightmove");
        }
    }

    IEnumerator rightmove()
    {
        if (on)
        {
            int i = 0;
            while (this.transform.position.x <= 4.25f)
            {
                this.transform.position = new Vector2(this.transform.position.x+0.1f, this.transform.position.y);
                yield return new WaitForSeconds(0.01f);
                i++;
            }

            move = true;
            on = false;
            StartCoroutine("leftmove");
        }

    }

}
