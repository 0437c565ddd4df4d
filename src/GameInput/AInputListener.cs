using System.Collections.Generic;

namespace GameInput
{
    /// <summary>
    /// Base class for abstract input listener.
    /// Listeners are called in priority decending order and every listener in turn can pass input event further if 
    /// it gives false on <c>OnInputCatched</c> method call
    /// </summary>
    public abstract class AInputListener
    {
        #region Properties

        /// <summary>
        /// <c>true</c> in order to make listener be notified of new input
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Input processing priority. Lower number means lower priority
        /// </summary>
        public abstract int Priority { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Returning true consumes the events; returning false passes them on to the next listener
        /// with lower priority.
        /// </summary>
        public abstract bool OnInputCatched(IEnumerable<InputEvent> input);

        /// <summary>
        /// Called when the current input sequence ends.
        /// </summary>
        public abstract void OnInputFinished();

        /// <summary>
        /// Clears any state the listener kept across events.
        /// </summary>
        public abstract void Reset();

        #endregion
    }
}
