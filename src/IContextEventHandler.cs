/// <summary>
/// Handles a context event given a split property name and its script value.
/// </summary>
public interface IContextEventHandler
{
	void HandleContextEvent(string[] _splitPropertyName, IJSValue _propertyValue);
}
