/*
 * Contract that adjusts a size delta, plus a settable integer order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface ISizeDeltaChanger
    {
        float AdjustSize(float deltaTime, float originalDelta);
        int SDCOrder{ get; set; }
    }
}
