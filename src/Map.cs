using UnityEngine;

/// <summary>
/// A level's goals, loaded from Resources/Maps.
/// </summary>
public class Map
{
    public float[] scoresOfStar;
    public bool targetGet3Star;
    public int[] numberTargetSpot;
    public Spot[] targetSpot;
    public int targetCage;
    public int hardItem1;
    public int hardItem2;

    /// <summary>
    /// The level at path, or null when there is no such level.
    /// </summary>
    public static Map GetMap(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (!asset)
        {
            return null;
        }
        return JsonUtility.FromJson<Map>(asset.text);
    }
}
