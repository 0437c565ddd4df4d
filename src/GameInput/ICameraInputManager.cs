/*
 * Input listener that exposes its current camera mover and switches it by a string type.
 */
namespace GameInput
{
    public interface ICameraInputManager : IInputListener, IViewService, IServiceBase
    {
        CameraMover CurrentMover { get; }

        void SwitchMover(string type);
    }
}
