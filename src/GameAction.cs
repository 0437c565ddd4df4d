/*
 * A game command with its hashes, flags and parameters. CreateBatchObject turns a sequence of them
 * into name/params/hash dictionaries for a single batch.
 */
using System.Collections.Generic;

public class GameAction
{
	public string Hash;
    public string LongHash;
    public string Name;
    public bool IsImmediateCommand;
    public bool IsDelayedCommand;
    public Dictionary<string, object> Params;

    public static List<Dictionary<string, object>> CreateBatchObject(IEnumerable<GameAction> actions, bool useShortHash)
    {
        var result = new List<Dictionary<string, object>>();

        // A null sequence gives an empty list, not null.
        if (actions == null)
        {
            return result;
        }

        foreach (var action in actions)
        {
            var dictionary = new Dictionary<string, object>
            {
                {"name", action.Name},
                {"params", action.Params},
                {"hash", useShortHash ? action.Hash : action.LongHash}
            };
            result.Add(dictionary);
        }

        return result;
    }
}
