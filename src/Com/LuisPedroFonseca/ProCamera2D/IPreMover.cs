/*
 * Contract for a callback taking the time step, plus integer order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{    
    public interface IPreMover
    {
        void PreMove(float deltaTime);
        int PrMOrder{ get; set; }
    }
}
