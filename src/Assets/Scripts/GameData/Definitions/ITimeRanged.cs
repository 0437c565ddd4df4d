// ITimeRanged: something active over a span of time, that the tick controller watches.
namespace Assets.Scripts.GameData.Definitions
{
    public interface ITimeRanged
    {
        bool IsActive(double time);
    }
}
