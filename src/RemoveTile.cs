/*
 * Calls RearrangeTiles on the assigned TilesPooling whenever a collider tagged Tile enters this
 * trigger.
 */
using UnityEngine;

public class RemoveTile : MonoBehaviour
{
    public TilesPooling tilespooling;

    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Tile"))
        {
            tilespooling.RearrangeTiles();
        }
    }
}
