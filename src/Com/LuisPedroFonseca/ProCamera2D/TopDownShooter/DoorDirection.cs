/*
 * Four door directions, left, right, up and down, numbered zero upward.
 */
namespace Com.LuisPedroFonseca.ProCamera2D.TopDownShooter
{
    public enum DoorDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}
