/*
 * Contract for a counted set that checks for and removes integer ids.
 */
using System.Collections.Generic;

public interface IStackable
{
    int Amount { get; }
    bool ContainsId(int id);
    void RemoveIds(IEnumerable<int> ids);
}
