using UnityEngine;

/// <summary>
/// The level's spots in the gameplay scene: their colours and the moves left.
/// </summary>
public class Spots : MonoBehaviour
{
    public Spot[] serialSpots;

    public int moves;

    public void ExtraMove()
    {
        moves += 5;
    }
}
