/*
 * uGUI form of the star rating, registered for all platforms through its attributes. It uses
 * ImageFromNguiAtlas stars spaced a fixed 20 apart and centred on x = 0.
 */
using System.Collections.Generic;
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;
using uGUI;

[MediatorUgui(0.5f)]
[PlatformSpecificView(RunPlatform.All, typeof(RarityRatingMediator), "RarityRatingMediator")]
public class RarityRatingMediator : RarityRatingMediatorBase
{
    [SerializeField]
    private List<ImageFromNguiAtlas> _stars;

    private float _distance = 20;

    protected override List<GameObject> Stars { get { return _stars.Select(s => s.gameObject).ToList(); } }

    protected override void ChangeStarsSprite(string spriteName)
    {
        _stars.ForEach(s => s.spriteName = spriteName);
    }

    protected override void ChangePosition(int starCount, int index)
    {
        var startPosition = GetStartPosition(starCount);
        _stars[index].transform.localPosition = new Vector3(startPosition + (index * _distance), 0, 0);
    }
    
    private float GetStartPosition(int starCount)
    {
        // For example, 2 stars give a start of -10, so the positions are -10 and 10, and a hidden
        // third star is placed at 30.
        return -((starCount - 1) * _distance)/2;
    }

}
