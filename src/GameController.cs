using UnityEngine;

/// <summary>
/// Gameplay scene root: the prefabs and sprites the dots use, and the level's spots.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController main;

    /// <summary>
    /// Arrow sprites in the order blue, green, purple, red, white, yellow.
    /// </summary>
    public Sprite[] spriteDotArrows;

    public GameObject dotArrowPrefab;

    public GameObject crashPrefab;
    public GameObject crashBluePrefab;
    public GameObject crashGreenPrefab;
    public GameObject crashPurplePrefab;
    public GameObject crashRedPrefab;
    public GameObject crashWhitePrefab;
    public GameObject crashYellowPrefab;

    public Spots spots;

    /// <summary>
    /// Fall acceleration of thrown cages.
    /// </summary>
    public float cageForce;

    void Awake()
    {
        main = this;
        Cage.force = cageForce;
    }

    public void ExtraMove()
    {
        spots.ExtraMove();
    }
}
