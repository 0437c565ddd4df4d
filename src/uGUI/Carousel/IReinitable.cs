/*
 * Requires implementers to expose a readable and writable IData Data.
 */
namespace uGUI.Carousel
{
	public interface IReinitable
	{
		IData Data { get; set; }
	}
}
