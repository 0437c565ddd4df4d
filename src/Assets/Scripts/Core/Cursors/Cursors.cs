/*
 * Names the four cursor kinds that can be requested, including a default.
 */
namespace Assets.Scripts.Core.Cursors
{
    public enum Cursors
    {
        Sell,
        Move,
        Rotate,
        Default
    }
}
