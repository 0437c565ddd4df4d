// Web-page (iframe) Facebook receiver service: a social receiver as a service (IFrameFacebookReceiverStub).
public interface IiFrameFacebookReceiver : ISocialReceiver, IServiceBase
{
}
