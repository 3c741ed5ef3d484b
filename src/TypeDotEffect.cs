/// <summary>
/// Dot effect kinds; none comes first, so it is the default.
/// </summary>
public enum TypeDotEffect
{
    none, pick, disappear, hint, shuffle
}
