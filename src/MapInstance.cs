using UnityEngine;

/// <summary>
/// A built map: its tiles by x and y, the placement tile where the antenna gets the best signal,
/// and the end tile where the portal stands.
/// </summary>
public class MapInstance
{
    public GameObject[,] Tiles { get; set; }

    public int wifiPlacePointX;
    public int wifiPlacePointY;

    public int endPointX;
    public int endPointY;
}
