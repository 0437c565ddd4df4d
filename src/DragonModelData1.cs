/*
 * Presents one DragonObjectModel and its DragonDefinition as IDragonElementData, reading most
 * values straight from them each time they are requested. Selected and Availability are the only
 * values it changes itself, and their setters raise OnSelectedChange or OnAvailabilityChange only
 * on a real change. HasPerksToShow is worked out once when the object is built. OnShowPerks opens
 * the perk dialog for the same dragon under the "breeding" perk type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DragonModelData1 : IDragonElementData
{
    #region Constructor

    public DragonModelData1(DragonObjectModel dragon, IDataCenter dc)
    {
        dataCenter = dc;
        _dragon = dragon;
        _def = dragon.Definition;
        // This goes through the setter, but no handler can be attached yet inside the constructor,
        // so no availability event is raised.
        Availability = DragonAvailability.Available;

        // This is evaluated only once. Later changes to the dragon's perks do not update
        // HasPerksToShow, since only this line assigns it.
        HasPerksToShow = Helper.CheckPerksToShow(dataCenter, dragon, PerkType);
    }

    #endregion


    public event Action<IDragonElementData> OnSelectedChange;

    public event Action OnAvailabilityChange;

    public int Id
    {
        get { return _dragon.ItemId; }
    }

    public string PerkType
    {
        get { return "breeding"; }
    }

    public List<PerkDefinition> Perks
    {
        get { return _dragon.Perks; }
    }

    public bool HasPerksToShow { get; private set; }

    public void OnShowPerks()
    {
        // The dialog is requested with no arguments, so Init has to follow at once to hand it the
        // dragon and perk type.
        var dialog = GuiManager.I.ShowDialog<DialogPerkInfoMediator>(null, null, ShowMethod.AddFront, null);
        dialog.Init(_dragon, PerkType);
    }

    public bool Selected
    {
        get { return _selected; }
        set
        {
            // Assigning the current value does nothing, so handlers see only real transitions.
            if (_selected == value)
            {
                return;
            }
            _selected = value;
            if (OnSelectedChange != null)
            {
                // The handler receives this instance, so one listener attached to several elements
                // can tell which one changed.
                OnSelectedChange(this);
            }
        }
    }

    public int Rank
    {
        // The rank is recomputed from the victory count on every read rather than stored.
        get { return DLFUtils.DLFUtility.CalcRang(Dragon.VictoryCount); }
    }

    public int Level
    {
        get { return _dragon.Level; }
    }

    public bool HasArmor
    {
        get { return _dragon.ArmorId.HasValue; }
    }

    public string Name
    {
        get { return _dragon.Name; }
    }

    public int Weight
    {
        get { return _def.Weight; }
    }

    public string Type
    {
        get { return _def.Name; }
    }

    public string TypeId
    {
        get { return _def.TypeId; }
    }

    public int Elements
    {
        get { return _def.ElementTypes; }
    }

    public int EvolutionCounter
    {
        get { return _dragon.EvolutionCounter; }
    }

    public int ElementCount
    {
        get { return _dragon.ElementCount; }
    }

    public string Icon
    {
        get { return _def.IconNameId; }
    }

    public string FullIcon
    {
        get { return _def.IconId; }
    }

    public DragonRarity Rarity
    {
        get
        {
            // The checks go from highest to lowest. A Unique value would also pass the Rare test,
            // so swapping the order would report unique dragons as Rare.
            if (_def.Rarity >= global::Rarity.Unique)
            {
                return DragonRarity.Unique;
            }
            else if (_def.Rarity >= global::Rarity.Rare)
            {
                return DragonRarity.Rare;
            }
            else
            {
                return DragonRarity.Normal;
            }
        }
    }

    public DragonAvailability Availability
    {
        get { return _availability; }
        set
        {
            // This uses the same guard as Selected, so an unchanged value raises no
            // OnAvailabilityChange.
            if (_availability == value)
            {
                return;
            }
            _availability = value;
            if (OnAvailabilityChange != null)
            {
                OnAvailabilityChange();
            }
        }
    }

    public DragonObjectModel Dragon
    {
        get { return _dragon; }
    }

    public DragonDefinition Def
    {
        get { return _def; }
    }

    private readonly DragonObjectModel _dragon;
    private readonly DragonDefinition _def;
    private DragonAvailability _availability;

    private bool _selected;
    /// <summary>
    /// Only the constructor's perk check reads this.
    /// </summary>
    private IDataCenter dataCenter;
}
