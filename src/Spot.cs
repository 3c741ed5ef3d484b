/// <summary>
/// purple, green, red, yellow, blue, white, hard1, hard2
/// </summary>
public enum Spot
{
    /// <summary>
    /// space and none come before the colours, so the colours do not start at zero.
    /// </summary>
    space, none, purple, green, red, yellow, blue, white, hard1, hard2,
}
