/*
 * NGUI form of the star rating. The stars are UISprites from a serialized list, spaced mDistance
 * apart and centred on x = 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RarityRatingElement : RarityRatingMediatorBase
{
    public Rarity Rarity { get { return ViewModel.Rarity; } }

    [SerializeField]
    private float mDistance = 24;

    [SerializeField]
    private List<UISprite> mStarsCache;
    protected override List<GameObject> Stars { get { return mStarsCache.Select(s => s.gameObject).ToList(); } }

    protected override void ChangePosition(int starCount, int index)
    {
        var startPosition = GetStartPosition(starCount);
        mStarsCache[index].transform.localPosition = new Vector3(startPosition + (index * mDistance), 0, 0);
    }

    protected override void ChangeStarsSprite(string spriteName)
    {
        mStarsCache.ForEach(s => s.spriteName = spriteName);
    }
    
    private float GetStartPosition(int starCount)
    {
        // For example, 3 stars with a distance of 24 give a start of -24, so the stars sit at -24,
        // 0 and 24. Hidden stars are placed by the same rule.
        return -((starCount - 1) * mDistance) / 2;
    }
}
