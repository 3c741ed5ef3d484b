using UnityEngine;

/// <summary>
/// A dot on the board.
/// </summary>
public class Dot : MonoBehaviour
{
    public const float PIDiv2 = Mathf.PI / 2;

    public DotArrow dotArrow;

    /// <summary>
    /// Index of this dot's spot in GameController.main.spots.serialSpots.
    /// </summary>
    public int serialSpot;

    public bool isLineDot;

    public void SetLineDot()
    {
        isLineDot = true;
    }
}
