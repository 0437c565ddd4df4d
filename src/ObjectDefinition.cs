/*
 * Holds the fields shared by game object definitions: name and description keys, icon, buy and
 * sell flags and costs, preview id, view states, states and restrictions. Parse runs from the
 * constructor, and nested parts are built through the definition generator. Subclasses can replace
 * InfoType and RewardIconKey.
 */
using System.Collections.Generic;
using Assets.Scripts.Gui.Dialog;
using Common.Models;
using UnityEngine;

public class ObjectDefinition : BaseDefinition, IObjectDefinition, IRewardSource, IDefinition, IObjectDefinitionDescription
{
    private string mDescription;

    private string mName;


    public ObjectDefinition(string typeId, AJSValue hash, IDefGenerator generator)
	: base(typeId, hash, generator)
    {
        Parse(hash);
	}

    /// <summary>
    /// Only the locale key is stored, so the text is looked up through Locale on every read.
    /// </summary>
    public string Name
    {
        get { return Locale.Instance.GetString(mName); }
    }

    public string Description
    {
        get { return Locale.Instance.GetString(mDescription); }
    }

	public string IconId { get; private set; }

    /// <summary>
    /// Defaults to Non; DragonDefinition replaces it.
    /// </summary>
    public virtual InfoType InfoType
	{
		get { return InfoType.Non; }
	}

	public IDefinition InfoDefinition
    {
        get { return this; }
    }

    public bool Buyable { get; private set; }
    public bool Sellable { get; private set; }
    public string PreviewId { get; private set; }
	public IRestrictionsDefinition Restrictions { get; private set; }
    public GameCurrency BuyCost { get; private set; }
    public GameCurrency SellCost { get; private set; }
	public List<ViewStateDefinition> ViewStates { get; private set; }
	public List<StateDefinition> States { get; private set; }

	private void Parse(AJSValue hash)
    {
        mName = hash["name"].AsString;
        mDescription = hash["description"].AsString;

		IconId = hash.HasProperty("icon_id") ? hash["icon_id"].AsString : null;

		// A missing flag counts as false.
		Buyable = hash.HasProperty("buyable") && hash["buyable"].AsBool;
        Sellable = hash.HasProperty("sellable") && hash["sellable"].AsBool;

        if (hash.HasProperty("preview_index"))
        {
            PreviewId = hash["preview_index"].AsString;
        }
		// ViewStates and States stay null when their key is absent or its list is null.
		if (hash.HasProperty("view_states"))
		{
			var viewStates = hash["view_states"].ToList();
			if (viewStates != null)
			{
				ViewStates = new List<ViewStateDefinition>();

				foreach (var viewState in viewStates)
					ViewStates.Add(_defGenerator.GenerateDefinition<ViewStateDefinition>(null, viewState));
			}
		}

		if (hash.HasProperty("states"))
		{
			var states = hash["states"].ToList();
			if (states != null)
			{
				States = new List<StateDefinition>();

				foreach (var state in states)
					States.Add(_defGenerator.GenerateDefinition<StateDefinition>(null, state));
			}
		}

		// A missing key gives GameCurrency.ZeroCost, but a key whose value is null leaves the cost
		// null. Buy cost follows the same rule.
		if (hash.HasProperty("sell_cost"))
		{
			var sellCost = hash.GetProperty("sell_cost");
			if (sellCost != null)
				SellCost = new GameCurrency(sellCost, true);
		}
		else
		{
			SellCost = GameCurrency.ZeroCost;
		}

		if (hash.HasProperty("buy_cost"))
		{
			var buyCost = hash.GetProperty("buy_cost");
			if (buyCost != null)
				BuyCost = new GameCurrency(buyCost, true);
		}
		else
		{
			BuyCost = GameCurrency.ZeroCost;
		}

		if (hash.HasProperty("restrictions"))
		{
			var restrictions = hash.GetProperty("restrictions");
			if (restrictions != null)
				Restrictions = _defGenerator.GenerateDefinition<RestrictionsDefinition>(null, restrictions);
		}
    }

	/// <summary>
	/// Defaults to IconId, and subclasses can pick another key.
	/// </summary>
	public virtual string RewardIconKey
	{ 
		get { return IconId; }
	}
}
