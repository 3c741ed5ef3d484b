/// <summary>
/// Target kinds; spot comes first, so it is the default.
/// </summary>
public enum TargetType
{
    spot, cage, ice,
}
