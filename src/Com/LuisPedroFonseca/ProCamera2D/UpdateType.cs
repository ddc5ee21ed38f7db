/*
 * Three update timing choices; LateUpdate is zero, so it is default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum UpdateType 
    {
        LateUpdate,
        FixedUpdate,
        ManualUpdate
    }
}
