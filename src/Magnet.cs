using UnityEngine;

/// <summary>
/// Made from the "Magnet" prefab on pickup. It stays on the player and pulls the coins near it to
/// the player until Des is invoked, CurrentMagnetPickupUpgrade seconds later.
/// </summary>
public class Magnet : MonoBehaviour
{
    public float PullRadius = 5f;
    public float PullSpeed = 12f;

    GameObject Player;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Invoked by name; PlayerManager reschedules it when a second magnet is picked up.
        Invoke("Des", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade"));
    }

    void Update()
    {
        if (Player == null)
        {
            return;
        }
        transform.position = Player.transform.position;
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("CoinsP"))
        {
            if (Vector3.Distance(coin.transform.position, transform.position) <= PullRadius)
            {
                coin.transform.position = Vector3.MoveTowards(coin.transform.position, transform.position, PullSpeed * Time.deltaTime);
            }
        }
    }

    public void Des()
    {
        Destroy(gameObject);
    }
}
