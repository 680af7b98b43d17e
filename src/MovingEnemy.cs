/*
 * Spawns at most one enemy per component, ten seconds after Start. Start finds the scene's
 * EnemyVehiclePooling, whose IsBigEnemyActivated flag gates the spawn, and then starts enemyInst.
 * That coroutine draws one random number, picks one of ten Resources prefabs from it, and places
 * the clone at y = 15 with an x set per prefab.
 */
using UnityEngine;
using System.Collections;

public class MovingEnemy : MonoBehaviour {

    /// <summary>
    /// Looked up once in Start and read by enemyInst after its wait. If no EnemyVehiclePooling
    /// exists, the flag check throws.
    /// </summary>
    private EnemyVehiclePooling evp;

    // Use this for initialization
    void Start()
    {
        evp = (EnemyVehiclePooling)FindObjectOfType(typeof(EnemyVehiclePooling));
        // The coroutine is started by its name string, so that string must match enemyInst
        // exactly.
        StartCoroutine("enemyInst");
    }

    /// <summary>
    /// There is no loop, so each MovingEnemy component spawns at most one enemy.
    /// </summary>
    IEnumerator enemyInst()
    {
        // The number is drawn before the wait. The prefab choice is therefore fixed at start,
        // while the big-enemy flag is checked ten seconds later.
        float ran = Random.value;

        yield return new WaitForSeconds (10);

        // Each branch covers a band of width 0.1. For example, ran = 0.35 fails <= 0.3 and takes
        // the MovingEnemy4 branch at x = -1.
        if (ran <= 0.1f) 
        {
            // While the flag is set, nothing spawns and the coroutine simply ends.
            if (evp.IsBigEnemyActivated == false) 
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy1"));
                e.transform.position = new Vector2(-0.5f, 15f);
            }
        }
        else if (ran <= 0.2f) 
        {
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy2"));
                e.transform.position = new Vector2(0f, 15f);
            }
        }
        else if (ran <= 0.3f) 
        {
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy3"));
                e.transform.position = new Vector2(1f, 15f);
            }
        }
        else if (ran <= 0.4f) 
        {
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy4"));
                e.transform.position = new Vector2(-1f, 15f);
            }
        }
        else if (ran <= 0.5f) 
        {
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy5"));
                e.transform.position = new Vector2(2f, 15f);
            }
        }
        else if (ran <= 0.6f) 
        {
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy6"));
                e.transform.position = new Vector2(-2f, 15f);
            }
        }
        else if (ran <= 0.7f) 
        {
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy7"));
                e.transform.position = new Vector2(0f, 15f);
            }
        }
        else if (ran <= 0.8f) 
        {
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy8"));
                e.transform.position = new Vector2(3f, 15f);
            }
        }
        else if (ran <= 0.9f) 
        {
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy9"));
                e.transform.position = new Vector2(-3f, 15f);
            }
        }
        else if (ran <= 1.0f) 
        {
            // Reached for ran above 0.9 up to and including 1.0, the top of Random.value's range,
            // so the chain covers every drawn value.
            if (evp.IsBigEnemyActivated == false)
            {
                GameObject e = (GameObject)Instantiate(Resources.Load("MovingEnemy10"));
                e.transform.position = new Vector2(2f, 15f);
            }
        }
    }

}
