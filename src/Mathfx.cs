using UnityEngine;

public static class Mathfx
{
    /// <summary>
    /// Interpolates from start to end, eased in and out by 3t² − 2t³.
    /// </summary>
    public static float Hermite(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, value * value * (3 - 2 * value));
    }
}
