// State effect component (a progress effect on a map object): keeps how far the state has gone, from the time spent and the time left.
using UnityEngine;

public class ViewStateEffectManager : MonoBehaviour
{
    /// <summary>0 at the state's start, 1 at its end.</summary>
    public float Progress { get; private set; }

    public bool Enabled { get; private set; }

    /// <summary>Both times are in the same unit (milliseconds).</summary>
    public void EnableEffect(double _spentTime, double _amountTime)
    {
        double total = _spentTime + _amountTime;
        Progress = total > 0 ? Mathf.Clamp01((float)(_spentTime / total)) : 1f;
        Enabled = true;
    }
}
