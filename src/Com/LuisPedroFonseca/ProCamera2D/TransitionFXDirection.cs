/*
 * Two orientations, horizontal or vertical; horizontal is zero, hence the default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionFXDirection
    {
        Horizontal,
        Vertical
    }
}
