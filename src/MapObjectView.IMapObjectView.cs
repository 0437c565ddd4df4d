using System.Collections.Generic;
using UnityEngine;

/// <summary>The IMapObjectView side of MapObjectView: the model as IMapObjectModel, the island texture and the tutorial effects.</summary>
public partial class MapObjectView : IMapObjectView
{
    private readonly List<GameObject> mTutorialEffects = new List<GameObject>();

    IMapObjectModel IMapObjectView.Model
    {
        get { return mModel; }
    }

    public void RestoreIslandTexture()
    {
        SwitchIslandTexture();
    }

    public void AddTutorialViewEffect(string prefabId)
    {
        mTutorialEffects.Add(CreateEffect(prefabId));
    }

    public void RemoveTutorialViewEffects()
    {
        foreach (GameObject effect in mTutorialEffects)
        {
            if (effect != null)
                Object.Destroy(effect);
        }
        mTutorialEffects.Clear();
    }
}
