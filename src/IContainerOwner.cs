/// <summary>
/// Lets an implementer receive an IServiceContainer through a SetContainer call.
/// </summary>
public interface IContainerOwner
{
    void SetContainer(IServiceContainer container);
}
