/*
 * Two-state switch; Disable is zero, so it is the default value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TriggerRailsMode
    {
        Disable,
        Enable
    }
}
