using UnityEngine;

/// <summary>
/// Made from the "Boost" prefab on pickup. It speeds the road and every vehicle up at once, stays
/// on the player so its collider wrecks what it hits, and after CurrentBoostPickupUpgrade seconds
/// slows everything back down and removes itself.
/// </summary>
public class Boost : MonoBehaviour
{
    GameObject Player;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        EnemyVehiclePooling.instance.SpeedingUp();
        Invoke("BoostOver", PlayerPrefs.GetInt("CurrentBoostPickupUpgrade"));
    }

    void Update()
    {
        if (Player != null)
        {
            transform.position = Player.transform.position;
        }
    }

    void BoostOver()
    {
        EnemyVehiclePooling.instance.SpeedingNormal();
        Destroy(gameObject);
    }
}
