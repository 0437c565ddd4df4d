namespace uGUI.Carousel
{
	public interface IData
	{
	}
}
