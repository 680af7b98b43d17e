using UnityEngine;

/// <summary>
/// Holds the road tiles. Each tile that reaches the bottom trigger is moved back above the highest
/// one, so the road never runs out.
/// </summary>
public class TilesPooling : MonoBehaviour
{
    public GameObject[] Tiles;

    public void RearrangeTiles()
    {
        GameObject lowest = Tiles[0];
        GameObject highest = Tiles[0];
        foreach (GameObject tile in Tiles)
        {
            if (tile.transform.position.y < lowest.transform.position.y)
            {
                lowest = tile;
            }
            if (tile.transform.position.y > highest.transform.position.y)
            {
                highest = tile;
            }
        }

        // Tiles sit end to end, so the next place is one tile length above the highest.
        float length = highest.GetComponent<BoxCollider2D>().size.y * highest.transform.localScale.y;
        lowest.transform.position = new Vector2(lowest.transform.position.x, highest.transform.position.y + length);
    }
}
