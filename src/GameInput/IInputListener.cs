/*
 * Input consumer with an integer Priority and an Enabled flag. OnInputCatched returns a bool for
 * each batch of events.
 */
using System.Collections.Generic;

namespace GameInput
{
    public interface IInputListener
    {
        int Priority { get; }

        bool OnInputCatched(IEnumerable<InputEvent> input);

        void OnInputFinished();
        void Reset();

        bool Enabled { get;set;}
    }
}
