/*
 * Four sides, left, right, up and down, numbered zero to three.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionFXSide
    {
        Left,
        Right,
        Up,
        Down
    }
}
