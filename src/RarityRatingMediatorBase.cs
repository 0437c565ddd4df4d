/*
 * Shared star rating view. It binds the view model's sprite name and star count to write-only
 * properties, whose setters pass the values to the subclass hooks. The count makes the first N
 * stars active and places every star for that count. Each subclass supplies the star list, its
 * spacing and the way sprites are set.
 */
using System.Collections.Generic;
using Garsatia.Gui;
using UnityEngine;

public abstract class RarityRatingMediatorBase : View<RarityRatingViewModel>
{
    protected abstract List<GameObject> Stars { get; }

    protected abstract void ChangePosition(int starCount, int index);
    
    protected abstract void ChangeStarsSprite(string spriteName);
    public override ViewType ViewType { get { return ViewType.ChildComponent; } }

    /// <summary>
    /// The getter always returns 0; only the setter matters, because the binding pushes values into
    /// it.
    /// </summary>
    private int RarityStarsCount 
    { 
        get { return 0; } 
        set
        {
            UpdateStarsVisability(value);
        }
    }

    private void UpdateStarsVisability(int starCount)
    {
        for (int i = 0; i < Stars.Count; i++)
        {
            var star = Stars[i];
            // A count of 0 hides every star, and a count above the list size shows them all.
            star.gameObject.SetActive(starCount > i);
            ChangePosition(starCount, i);
        }
    }

    private string RarityStarSpriteName
    { 
        get { return null; } 
        set
        {
            ChangeStarsSprite(value);
        }
    }


    protected override void PrepareBindings()
    {
        Bind(() => RarityStarSpriteName, vm => vm.RarityStarSpriteName);
        Bind(() => RarityStarsCount, vm => vm.RarityStarsCount);
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        foreach (var star in Stars)
        {
            Destroy(star);
        }
        Stars.Clear();
    }

    public void ClearAllStars()
    {
        foreach (var star in Stars)
        {
            star.gameObject.SetActive(false);
        }
    }
}
