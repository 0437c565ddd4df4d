/*
 * Wraps a dragon and its definition for the selection UI, adding selection state, battle
 * availability and shortcuts to definition fields. The definition-only constructor leaves the
 * dragon unset: Level then gives 0 and Name an empty string, while Id, CheckDragon and the perk
 * check read the dragon directly. The full constructor computes availability, whether to show
 * breeding perks, and the element definitions from the element mask. Selected and Availability
 * raise their events only when the value actually changes.
 */
using System;
using Scripts.Gui.Dialog.Wrappers;
using UnityEngine;

public class DragonModelData3
{
    protected readonly DragonObjectModel mDragon;
    protected readonly DragonDefinition mDef;
    protected DragonAvailability mAvailability;
    bool mSelected;
    
    public DragonSelectionListMediator factory;

    public event Action<DragonModelData3> OnSelectedChange;
    public event Action<System.Collections.Generic.List<DLFDragonsTeamDragonSelectSlot>> OnAvailabilityChange;

    public DragonModelData3(DragonDefinition _dragonDef)
    {
        mDef = _dragonDef;
    }

    public DragonModelData3(DragonObjectModel _dragon, DragonSelectionListMediator _factory = null)
    {
        mDragon = _dragon;
        mDef = _dragon.Definition;
        // Set through the property before anyone can subscribe, so no OnAvailabilityChange handler
        // runs here.
        Availability = CheckDragon();
        ShowPerks = CheckPerksToShow();
        factory = _factory;
        ElementsDefs = ElementsHelper.GetElementsListByMask(Elements);
    }

    bool CheckPerksToShow()
    {
        foreach (var perk in mDragon.Perks)
        {
            // True as soon as any perk lists "breeding" among its types.
            if (Array.IndexOf(perk.Types, "breeding")>=0)
                return true;
        }
        return false;
    }

    public int Id
    {
        get { return mDragon.ItemId; }
    }
    
    public System.Collections.Generic.List<ElementsDefinition> ElementsDefs { get; private set; }
    
    public bool ShowPerks { get; private set; }
    
    public void OnShowPerks()
    {
        var gm = GuiManager.I;
        var dialog = gm.ShowDialog<DialogPerkInfoMediator>();
        dialog.Init(mDragon, "breeding");
    }
    
    public bool Selected
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value)
            {
                return;
            }

            mSelected = value;

            if (OnSelectedChange != null)
            {
                OnSelectedChange(this);
            }
        }
    }
    
    public int Level
    {
        get
        {
            if (mDragon == null)
            {
                return 0;
            }
            
            return mDragon.Level;
        }
    }

    public string Name
    {
        get
        {
            if (mDragon != null)
            {
                return mDragon.Name;
            }
            
            return string.Empty;
        }
    }
    
    public string Type
    {
        get
        {
            return mDef.Name;
        }
    }

    public string TypeId
    {
        get
        {
            return mDef.TypeId;
        }
    }

    public int Elements
    {
        get
        {
            return mDef.ElementTypes;
        }
    }
    
    public int ElementCount
    {
        get
        {
            return mDef.ElementCount;
        }
        
    }

    public string Icon
    {
        get
        {
            return mDef.IconNameId;
        }
    }

    public Rarity Rarity
    {
        get
        {
            return mDef.Rarity;
        }
    }

    public DragonAvailability Availability
    {
        get
        {
            return mAvailability;
        }
        
        set
        {
            if (mAvailability == value)
            {
                return;
            }
            
            mAvailability = value;
            
            if (OnAvailabilityChange != null)
            {
                // Subscribers receive null, not a slot list.
                OnAvailabilityChange(null);
            }
        }
    }

    public DragonAvailability CheckDragon()
    {
        // Activity is checked first: storage gives Storage and any other activity gives Activity.
        // Only dragons without an activity reach the level check.
        if (mDragon.ActivityType.HasValue)
        {
            var activity = mDragon.ActivityType;
            if (activity == DragonObjectModel.Activity.Storage)
            {
                return DragonAvailability.Storage;
            }
            
            return DragonAvailability.Activity;
        }

        if (CheckDragonAvailabilityByLevel())
        {
            return DragonAvailability.Level;
        }

        return DragonAvailability.Available;
    }

    protected virtual bool CheckDragonAvailabilityByLevel()
    {
        // The comparison is strictly below, so a dragon exactly at the required level passes. For
        // example, level 10 against a requirement of 10 gives Available.
        return Level < Locator.Def.DLFCommonDefinition.DragonLevelForBattleRequire;
    }

    public DragonObjectModel Dragon
    {
        get
        {
            return mDragon;
        }
    }

    public DragonDefinition Def
    {
        get
        {
            return mDef;
        }
    }

}
