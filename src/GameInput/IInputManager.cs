/*
 * Takes input as a LinkedList of events and registers IInputListener instances.
 */
using System.Collections.Generic;

namespace GameInput
{
    public interface IInputManager : IViewService, IServiceBase
    {
        void FireEvents(LinkedList<InputEvent> input);

        void AddListener(IInputListener listener);
    }
}
