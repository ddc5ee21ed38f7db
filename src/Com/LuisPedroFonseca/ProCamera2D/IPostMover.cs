/*
 * Contract for a callback taking the time step, plus integer order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{    
    public interface IPostMover
    {
        void PostMove(float deltaTime);
        int PMOrder{ get; set; }
    }
}
