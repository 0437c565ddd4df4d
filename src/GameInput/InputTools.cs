// Input event helpers: filtering and counting a batch of events.
using System.Collections.Generic;
using System.Linq;

namespace GameInput
{
    public static class InputTools
    {
        /// <summary>
        /// A lazy filter: nothing runs until the result is enumerated, and with no types given
        /// nothing passes.
        /// </summary>
        public static IEnumerable<InputEvent> WithInputType(IEnumerable<InputEvent> input, params InputEvent.Type[] types)
        {
            return input.Where(e => types.Contains(e.CurrentType));
        }

        /// <summary>
        /// Both counts enumerate the whole sequence on every call.
        /// </summary>
        public static int Count(IEnumerable<InputEvent> input)
        {
            return input.Count();
        }

        public static bool CountIs(IEnumerable<InputEvent> input, int count)
        {
            return input.Count() == count;
        }
    }
}
