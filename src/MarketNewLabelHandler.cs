// "new" labels of the shop (IMarketNewLabelHandler): the items the player has seen, kept per shop category in the preferences (the key is the category id, as Initializer clears them).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MarketNewLabelHandler : ServiceBase, IMarketNewLabelHandler
{
	private readonly Dictionary<string, HashSet<string>> _known = new Dictionary<string, HashSet<string>>();

	public event Action Updated;

	/// <summary>New levels may open new items.</summary>
	public void HandleOnLevelUp()
	{
		RaiseUpdated();
	}

	/// <summary>A shop item the player may buy at this level and has not seen yet.</summary>
	public bool ShouldAddNewLable(BaseDefinition def)
	{
		ObjectDefinition item = def as ObjectDefinition;
		if (item == null || item.Category == null)
			return false;
		IDataCenter data = Use<IDataCenter>();
		return data.Definitions.IsDefMinLevelRestrict(item) <= data.PlayerModel.Level && !Known(item.Category).Contains(item.TypeId);
	}

	public void MarkElementKnown(ObjectDefinition objectDefinition)
	{
		if (objectDefinition.Category != null && Known(objectDefinition.Category).Add(objectDefinition.TypeId))
			RaiseUpdated();
	}

	public void Save()
	{
		foreach (KeyValuePair<string, HashSet<string>> category in _known)
			PlayerPrefs.SetString(category.Key, string.Join(",", category.Value.ToArray()));
		PlayerPrefs.Save();
	}

	// Read from the preferences on first use; a key Initializer deleted reads as nothing seen.
	private HashSet<string> Known(string category)
	{
		HashSet<string> known;
		if (!_known.TryGetValue(category, out known))
		{
			string stored = PlayerPrefs.GetString(category);
			known = new HashSet<string>(stored.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			_known[category] = known;
		}
		return known;
	}

	private void RaiseUpdated()
	{
		if (Updated != null)
			Updated();
	}
}
