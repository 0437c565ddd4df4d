namespace Garsatia.SocialManagement {

    /// <summary>
    ///     This specific decorator becomes both an ancestor AND a descendant.
    /// </summary>
    public abstract class ASessionReceiverDecorator : AHybridSessionReceiver {

        /// <summary>
        /// Wraps another receiver so this class both extends and delegates to a session receiver.
        /// </summary>
        public abstract void SetSessionReceiver(AHybridSessionReceiver receiver, IdStorage keyStorage);

        protected ASessionReceiverDecorator(IServiceContainer container) : base(container)
        {

        }
    }
}
