
/// <summary>
/// Returns an AServiceCall for a CustomService id, like IServiceCenter.
/// </summary>
public interface IServiceFactory : IServiceBase {
    AServiceCall GetServiceCall(CustomService serviceId);
}
