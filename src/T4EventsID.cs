/// <summary>
/// Event identifiers, such as the one TweenBase subscribes to through T4EventManager.
/// </summary>
public enum T4EventsID
{
    REFRESH,
    TRIGGERENDTEXT,
    TRIGGERENDDAY,
    TRIGGERSTARTDAY,
    ONSANITYUPDATE,
    GAMEWIN,
    GAMEOVER,
    RESETGAME,
    UPDATEUIINGAME,
    TWEENMONEYCHANGED,
}
