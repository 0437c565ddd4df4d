// The game's debug memory chart: keeps the last samples it is given (drawn as a line on device;
// nothing is drawn here, the values stay readable).
using System.Collections.Generic;

public class SimpleLineChart : ServiceBaseMonoBehaviour
{
    private const int MaxValues = 100;

    private readonly List<float> mValues = new List<float>();

    public IList<float> Values
    {
        get { return mValues; }
    }

    /// <summary>Starts a new chart: clears the samples and shows it.</summary>
    public void Init()
    {
        mValues.Clear();
        enabled = true;
    }

    public void AddValue(float value)
    {
        if (mValues.Count == MaxValues)
            mValues.RemoveAt(0);
        mValues.Add(value);
    }
}
