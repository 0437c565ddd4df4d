/// <summary>
/// Produces a copy typed as T rather than object.
/// </summary>
public interface IClonable<T>
{
	T Clone();
}
