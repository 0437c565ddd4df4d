// Gesture detection factory: one detector a mover.
namespace GameInput
{
    public static class InputDetectionFactory
    {
        public static InputDetection GetInputDetection()
        {
            return new InputDetection();
        }
    }
}
