// DisposeMap: holds disposables and disposes them all together.
using System;
using System.Collections.Generic;

public class DisposeMap : IDisposable
{
    private readonly List<IDisposable> mItems = new List<IDisposable>();

    public void Add(IDisposable item)
    {
        mItems.Add(item);
    }

    public void Dispose()
    {
        foreach (IDisposable item in mItems)
            item.Dispose();
        mItems.Clear();
    }
}
