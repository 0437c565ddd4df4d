// ExtendedEnumerable: enumerable helpers the code calls (ForEach over any sequence).
using System;
using System.Collections.Generic;

public static class ExtendedEnumerable
{
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (T item in source)
            action(item);
    }
}
