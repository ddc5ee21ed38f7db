/// <summary>
/// Two loop styles, restart or ping-pong; restart is the zero default.
/// </summary>
public enum GoLoopType
{
    RestartFromBeginning,
    PingPong
}
