using System.Collections.Generic;

/// <summary>
/// Narrows which items input may reach (the tutorial lets only some through): empty lets everything
/// pass.
/// </summary>
public class InputFilter<T>
{
    private readonly HashSet<T> mAllowed = new HashSet<T>();

    public void Set(IEnumerable<T> allowed)
    {
        mAllowed.Clear();
        mAllowed.UnionWith(allowed);
    }

    public bool Passes(T item)
    {
        return mAllowed.Count == 0 || mAllowed.Contains(item);
    }
}
