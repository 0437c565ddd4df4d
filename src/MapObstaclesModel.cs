// Map obstacles model: the rects that tools mark as taken for a while (a quest
// reward being placed), by the item they stand for.
using System.Collections.Generic;

public class MapObstaclesModel : IDataCenterModel
{
    private readonly Dictionary<int, ObstacleRect> _fakeObstacles = new Dictionary<int, ObstacleRect>();

    public void AddFakeObstacleRect(int itemId, ObstacleRect rect)
    {
        _fakeObstacles[itemId] = rect;
    }

    public void RemoveFakeObstacleRect(int itemId)
    {
        _fakeObstacles.Remove(itemId);
    }
}
