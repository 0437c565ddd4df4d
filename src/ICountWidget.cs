/*
 * Contract for a widget whose visibility can be read or set and whose integer value can only be
 * set.
 */
using UnityEngine;

public interface ICountWidget
{
    bool Visible
    {
        set;
        get;
    }

    int Value
    {
        set;
    }
}
