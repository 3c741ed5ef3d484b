/// <summary>
/// Enum with one member, nature, which is also its default.
/// </summary>
public enum SpotType
{
    nature,
}
