public partial interface IPropertyChanged
{
	/// <summary>
	/// This part of the partial interface adds one PropertyEventHandler event.
	/// </summary>
	event PropertyEventHandler OnPropertyChanged;
}
