/// <summary>
/// What is handed on from the map to the gameplay scene.
/// </summary>
public class GameObjectBundle
{
    /// <summary>
    /// The level about to be played.
    /// </summary>
    public static Map map;
}
