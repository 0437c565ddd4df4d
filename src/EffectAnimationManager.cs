// Effect animation component on a map object: keeps which named effects are on (the animations they would play are not drawn).
using System.Collections.Generic;
using UnityEngine;

public class EffectAnimationManager : MonoBehaviour
{
    private readonly HashSet<string> mActive = new HashSet<string>();

    public void TriggerEffect(string _effectId, bool _enabled)
    {
        if (_enabled)
            mActive.Add(_effectId);
        else
            mActive.Remove(_effectId);
    }

    public bool IsActive(string _effectId)
    {
        return mActive.Contains(_effectId);
    }
}
