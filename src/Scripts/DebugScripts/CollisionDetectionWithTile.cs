/*
 * Samples tile and ground layers at this position on each CheckForTiles call. onTile then holds
 * for about a tenth of a second after the last tile hit.
 */
using UnityEngine;

public class CollisionDetectionWithTile : MonoBehaviour
{
    [SerializeField]
    private LayerMask groundLayers;

    [SerializeField]
    private LayerMask tileLayers;

    public bool onBorder;
    public bool onTile;
    public float withoutCollideTimeCounter;

    private void Start()
    {
    }

    private void Update()
    {
        if (onTile)
        {
            // Rises 10 per second, so passing 1 takes just over 0.1 s without a fresh tile hit.
            withoutCollideTimeCounter += 10 * Time.deltaTime;
        }
        if (withoutCollideTimeCounter > 1)
        {
            onTile = false;
        }
    }

    public void CheckForTiles()
    {
        if (Physics2D.OverlapPoint(transform.position, tileLayers))
        {
            onTile = true;
            withoutCollideTimeCounter = 0;
        }

        // Unlike onTile, onBorder is overwritten on every check.
        onBorder = Physics2D.OverlapPoint(transform.position, groundLayers);
    }
}
