using UnityEngine;

/// <summary>
/// Easing curves shared by the effects and the map path.
/// </summary>
public static class Handle
{
    /// <summary>
    /// A smooth periodic value from 0 to 1: 0 at omega 0, 1 at omega PI/2, back to 0 at PI.
    /// </summary>
    public static float OscillateConsecutive(float omega)
    {
        return (1 - Mathf.Cos(2 * omega)) / 2;
    }

    /// <summary>
    /// For t from 0 to 1, a pop-in from 0 that passes a little over 1 and ends on 1 at t = 1.
    /// </summary>
    public static float Oscillate(float t)
    {
        return Mathf.Sin(t * 0.6f * Mathf.PI) / Mathf.Sin(0.6f * Mathf.PI);
    }

    /// <summary>
    /// The point t of the way from a to b.
    /// </summary>
    public static Vector2 PositionStraightLine(float t, Vector2 a, Vector2 b)
    {
        return a + (b - a) * t;
    }
}
