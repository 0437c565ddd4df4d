namespace uGUI.Carousel
{
	/// <summary>
	/// What a carousel row shows: the item handed to its view model's Init.
	/// </summary>
	public interface IData
	{
	}
}
