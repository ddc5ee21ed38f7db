/// <summary>
/// Four update timing choices, one of them independent of time scale.
/// </summary>
public enum GoUpdateType
{
    Update,
    LateUpdate,
    FixedUpdate,
    TimeScaleIndependentUpdate
}
