/// <summary>
/// Two button kinds, space and cage; space is the default.
/// </summary>
public enum TypeButtonSpot
{
    space, cage
}
