using UnityEngine;

public static class MapManager
{
    /// <summary>
    /// The tile at x and y, with both held inside the grid.
    /// </summary>
    public static GameObject GetTileSafe(GameObject[,] tiles, int x, int y)
    {
        x = (int)Mathf.Clamp(x, 0, tiles.GetLength(0) - 1);
        y = (int)Mathf.Clamp(y, 0, tiles.GetLength(1) - 1);
        return tiles[x, y];
    }
}
