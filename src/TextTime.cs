/// <summary>
/// Time labels.
/// </summary>
public static class TextTime
{
    /// <summary>
    /// Seconds as "mm:ss", never below 00:00.
    /// </summary>
    public static string ShowTimeMinute(float seconds)
    {
        int time = seconds > 0 ? (int)seconds : 0;
        return (time / 60).ToString("00") + ":" + (time % 60).ToString("00");
    }
}
