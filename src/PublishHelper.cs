// Social publishing helper: holds the boot's data center the stories are
// made from.
public static class PublishHelper
{
    public static IDataCenter DataCenter { get; private set; }

    public static void Init(IDataCenter dataCenter)
    {
        DataCenter = dataCenter;
    }
}
