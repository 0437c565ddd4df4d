// Click input that leaves out drags: a touch on a map object clicks only when it did not move past the limit.
namespace GameInput
{
    public class ExceptDragViewInputHandler : ClickViewInputHandler
    {
        protected override bool ClicksAfterDrag
        {
            get { return false; }
        }
    }
}
