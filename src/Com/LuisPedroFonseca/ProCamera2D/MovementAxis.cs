/*
 * Three axis-plane choices, XY, XZ and YZ, numbered zero to two.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum MovementAxis
    {
        XY,
        XZ,
        YZ
    }
}
