/*
 * Declares what object definitions provide: buy and sell flags and costs, preview and restriction
 * data, and view and logic state lists, with the descriptive fields kept in a separate interface.
 */
using Common.Models;
using Assets.Scripts.Gui.Dialog;
using System.Collections.Generic;

public interface IObjectDefinition : IDefinition, IObjectDefinitionDescription {

    bool Buyable { get; }

    bool Sellable { get; }

    string PreviewId {
        get;
    }

    IRestrictionsDefinition Restrictions {
        get;
    }

    GameCurrency BuyCost {
        get;
    }

    GameCurrency SellCost {
        get;
    }

    List<ViewStateDefinition> ViewStates {
        get;
    }

    List<StateDefinition> States {
        get;
    }
}

/// <summary>
/// Descriptive part of a definition, so code that needs only name, text, icon and info link can
/// depend on this alone.
/// </summary>
public interface IObjectDefinitionDescription {
    string Name { get; }

    string Description { get; }

    string IconId { get; }

    InfoType InfoType { get; }

    IDefinition InfoDefinition { get; }
}
