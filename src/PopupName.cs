/// <summary>
/// Identifies popup screens by name; none comes first, so it is the enum's default value.
/// </summary>
public enum PopupName
{
    none,
    Setting,
    Shop,
    OutOfDiamon,
    OutOfLive,
    Pause,
    OutOfMove,
    ShopSp1,
    ShopSp2,
    ShopSp3,
    ShopSp4,
    ThemesChoose,
    Win,
    ShowNextTarGet,
    ShowTarget,
    QuitLevel,
    LevelFail,
    RestartLevel,
    LuckyWheel,
    Receive1,
    Receive2
}
