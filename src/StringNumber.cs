/// <summary>
/// Number labels with an upper limit.
/// </summary>
public static class StringNumber
{
    /// <summary>
    /// The number, or max and "+" past max.
    /// </summary>
    public static string ShowNumber(int number, int max)
    {
        if (number > max)
        {
            return max + "+";
        }
        return number.ToString();
    }
}
