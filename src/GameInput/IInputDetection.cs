/*
 * Turns a sequence of input events into a single InputDetection.Movement, and offers a Reset call.
 */
using System.Collections.Generic;

namespace GameInput
{
    public interface IInputDetection : IServiceBase
    {
        void Reset();

        InputDetection.Movement Detect(IEnumerable<InputEvent> input);
    }
}
