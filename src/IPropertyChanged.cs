/// <summary>
/// Raises OnPropertyChanged so listeners can react to changed values.
/// </summary>
public interface IPropertyChanged
{
	event PropertyEventHandler OnPropertyChanged;
}
