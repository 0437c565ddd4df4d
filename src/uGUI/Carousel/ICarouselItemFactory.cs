/*
 * Creates IReinitable items from IData, disposes of them, and handles item updates.
 */
namespace uGUI.Carousel
{
	public interface ICarouselItemFactory
	{
		IReinitable CreateCarouselItem(IData data);
		
		void DisposeCarouselItem(IReinitable item);
		
		void OnCarouselItemUpdate(IReinitable item);
	}
}
