/// <summary>
/// Typed service call whose Result parses Data with the container's model parser on first read,
/// then caches it.
/// </summary>
public abstract class AServiceCall<T> : AServiceCall
	where T : class
{
	private T _result;

	public AServiceCall(IServiceContainer container) : base(container) { }

	public T Result
	{
		get
		{
			if (_result == null && Data != null)
			{
				_result = _container.Use<Parsing.IModelParser>().Parse<T>(Data);
			}
			return _result;
		}
	}
}
