// Loading hints table: the locale's hints loading_hint_0, loading_hint_1, ...
// read once the locale is ready, then handed out one after another.
using System;
using System.Collections.Generic;

public class HintsTable
{
    private readonly List<string> mHints = new List<string>();
    private int mIndex;

    public event Action<HintsTable> OnDataLoaded;

    public void Init()
    {
        Locale.Instance.OnInitialized(delegate
        {
            mHints.Clear();
            for (int i = 0; ; i++)
            {
                string key = "loading_hint_" + i;
                string hint = Locale.Instance.GetString(key);
                if (hint == key)
                    break;
                mHints.Add(hint);
            }
            if (OnDataLoaded != null)
                OnDataLoaded(this);
        });
    }

    public string NextHint
    {
        get
        {
            if (mHints.Count == 0)
                return string.Empty;
            string hint = mHints[mIndex % mHints.Count];
            mIndex++;
            return hint;
        }
    }
}
