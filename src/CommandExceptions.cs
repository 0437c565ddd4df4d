/*
 * Contracts for per-name counts, as a list or a name-keyed dictionary, and for a counter that adds
 * Unity objects and reports their count and total size.
 */
using System;
using System.Collections.Generic;

public interface IDifference
{
    List<CountByName> GetCountByName();
    Dictionary<string, MemCount> GetCountByNameDictionary();
}

public interface ICounter: IDifference
{
    void AddToStatistic(UnityEngine.Object obj);
    int Count {get;}
    long FullSize{ get;}
}
