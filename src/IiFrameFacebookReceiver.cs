// Stand-in for the game's web-page (iframe) Facebook receiver service: a social receiver as a service (IFrameFacebookReceiverStub).
public interface IiFrameFacebookReceiver : ISocialReceiver, IServiceBase
{
}
