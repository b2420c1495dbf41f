/// <summary>
/// Server states STOP, COMMEND, FULL, NEW and HIDE, numbered 0 to 4.
/// </summary>
public enum ServerStatus
{
    STOP,
    COMMEND,
    FULL,
    NEW,
    HIDE,
}
