/// <summary>
/// Returns the service call object for a custom service id.
/// </summary>
public interface IServiceCenter : IServiceBase {
    AServiceCall GetServiceCall(CustomService serviceId);
}
