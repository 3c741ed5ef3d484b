using UnityEngine;

/// <summary>
/// Cubic Bezier curve used for the bends of the map path.
/// </summary>
public static class Curve
{
    /// <summary>
    /// The point at t of the curve from p1 to p4, with p2 and p3 as control points.
    /// </summary>
    public static Vector2 GetPosition(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, float t)
    {
        float u = 1 - t;
        return p1 * (u * u * u) + p2 * (3 * u * u * t) + p3 * (3 * u * t * t) + p4 * (t * t * t);
    }
}
