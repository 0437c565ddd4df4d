// GUI framework: the newer name of ShowMethod; its values are ShowMethod's.
public static class DialogShowMethod
{
    public const ShowMethod Queued = ShowMethod.Queued;
    public const ShowMethod AddFront = ShowMethod.AddFront;
    public const ShowMethod CloseOthers = ShowMethod.CloseOthers;
}
