/*
 * Five transition styles by name: fade, circle, shutters, wipe, blinds.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionsFXShaders
    {
        Fade,
        Circle,
        Shutters,
        Wipe,
        Blinds
    }
}
