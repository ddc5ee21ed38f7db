/// <summary>
/// Four tween states; Running is zero, so it is the default.
/// </summary>
public enum GoTweenState
{
    Running,
    Paused,
    Complete,
    Destroyed
}
