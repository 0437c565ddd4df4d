/*
 * Three animation calls: reset, start showing and start hiding.
 */
namespace uGUI.Carousel
{
	public interface IAnimatedMessage
	{
		void ResetAnimation();
		
		void StartShowAnimation();
		
		void StartHideAnimation();
	}
}
