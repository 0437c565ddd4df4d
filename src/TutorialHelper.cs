// Stand-in for the game's tutorial helper: what the boot hands the tutorial - the map it runs on,
// what runs when the tutorial is completed and what skips it.
using System;

public class TutorialHelper
{
    private readonly Action mOnComplete;

    public TutorialHelper(GameObjectsModel gameObjects, MapView mapView, ViewInput viewInput, GameCamera gameCamera,
        ToolManager toolManager, Action onComplete, Action onSkip)
    {
        mOnComplete = onComplete;
    }

    public void Complete()
    {
        mOnComplete();
    }
}
