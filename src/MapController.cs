using UnityEngine;

public class MapController : MonoBehaviour
{
    [SerializeField]
    private float tileSize = 2;

    private MapInstance mapInstance;

    public MapInstance MapInstance { get => mapInstance; }

    /// <summary>
    /// Lays a square grid of blank tiles, size to a side, and picks the placement and end tiles at
    /// random.
    /// </summary>
    public void BuildMap(uint size)
    {
        mapInstance = new MapInstance { Tiles = new GameObject[size, size] };

        for (var x = 0; x < size; x++)
        {
            for (var y = 0; y < size; y++)
            {
                var tile = new GameObject("Tile " + x + "," + y);
                tile.transform.SetParent(transform);
                tile.transform.position = transform.position + new Vector3(x * tileSize, 0, y * tileSize);
                mapInstance.Tiles[x, y] = tile;
            }
        }

        mapInstance.wifiPlacePointX = Random.Range(0, (int)size);
        mapInstance.wifiPlacePointY = Random.Range(0, (int)size);
        mapInstance.endPointX = Random.Range(0, (int)size);
        mapInstance.endPointY = Random.Range(0, (int)size);
    }
}
