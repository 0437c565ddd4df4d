/*
 * Pairs a data item with a list of callbacks that each take an object array. The three
 * constructors start the list empty, store the caller's list reference as given, or wrap a single
 * callback in a new list.
 */
using System.Collections.Generic;
using System;

public class CarouselItemDataWithContext<T>
{
    private T mData;
    private List<Action<object[]>> mContext;

    public CarouselItemDataWithContext(T _data)
    {
        mData = _data;
        mContext = new List<Action<object[]>>();
    }

    public CarouselItemDataWithContext(T _data, List<Action<object[]>> _context)
    {
        mData = _data;
        mContext = _context;
    }

    public CarouselItemDataWithContext(T _data, Action<object[]> _context)
    {
        mData = _data;
        mContext = new List<Action<object[]>>() { _context };
    }

    public T Data
    {
        get { return mData; }
    }

    public List<Action<object[]>> Context
    {
        get { return mContext; }
    }
}
