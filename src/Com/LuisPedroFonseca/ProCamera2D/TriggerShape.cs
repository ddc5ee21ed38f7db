/*
 * Two trigger shapes, circle and rectangle; circle is the zero default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TriggerShape
    {
        CIRCLE,
        RECTANGLE
    }
}
