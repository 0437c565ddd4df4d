/*
 * Wraps a player's dragon, or only a dragon definition, for the team-selection list. It exposes
 * display values, a rarity bucket, the element list, a breeding-perk flag and an availability
 * status. The dragon constructor computes availability, the perk flag and the elements up front.
 * Selected and Availability raise their change events only when the value actually changes.
 */
using System;
using System.Collections.Generic;

namespace DLFDialogSelectDragonsTeam
{
    public class DragonModelData
    {
        protected readonly DragonObjectModel mDragon;
        protected readonly DragonDefinition mDef;
        protected DragonSelectionListElementMediator.DragonAvailability mAvailability;
        private bool mSelected;
        public DragonSelectionListMediator factory;

        /// <summary>
        /// Definition-only form: mDragon stays null, so Level is 0 and Name is empty. ElementsDefs
        /// stays null, ShowPerks is false and Availability keeps its default. Id and CheckDragon
        /// would throw NullReferenceException.
        /// </summary>
        public DragonModelData(DragonDefinition _dragonDef)
        {
            mDef = _dragonDef;
        }

        public DragonModelData(DragonObjectModel _dragon, DragonSelectionListMediator _factory = null)
        {
            mDragon = _dragon;
            // The `as` cast leaves mDef null when Definition is not a DragonDefinition; Type,
            // Elements, Icon and Rarity would then throw.
            mDef = _dragon.Definition as DragonDefinition;

            // Set through the property, but no handler can be attached yet, so no event fires
            // here.
            Availability = CheckDragon();
            ShowPerks = CheckPerksToShow();
            factory = _factory;
            // Converts the Elements bitmask of the definition into element definitions.
            ElementsDefs = ElementsHelper.GetElementsListByMask(Elements);
        }

        /// <summary>
        /// Returns true if any perk lists the exact type "breeding"; a dragon with no perks gives
        /// false.
        /// </summary>
        private bool CheckPerksToShow()
        {
            foreach (var item in mDragon.Perks)
            {
                if (Array.IndexOf(item.Types, "breeding") >= 0)
                {
                    return true;
                } 
            }
            return false;
        }

        public int Id
        {
            get { return mDragon.ItemId; }
        }

        public List<ElementsDefinition> ElementsDefs { get; private set; }

        public bool ShowPerks{ get; private set; }

        public void OnShowPerks()
        {
            GUIManager.I.Dialog.ShowDialog<DialogPerkInfoMediator>().Init(mDragon, "breeding");
        }

        public event Action<DragonModelData> OnSelectedChange;

        public bool Selected
        {
            get { return mSelected; }
            set
            {
                // Assigning the current value is ignored, so no event fires.
                if (mSelected == value) return;

                mSelected = value;

                if (OnSelectedChange != null) OnSelectedChange(this);
            }
        }

        public int Level
        {
            get { return mDragon == null ? 0 : mDragon.Level; }
        }

        public string Name
        {
            get { return mDragon == null ? string.Empty : mDragon.Name; }
        }

        public string Type
        {
            get { return mDef.Name; }
        }

        public string TypeId
        {
            get { return mDef.TypeId; }
        }

        public int Elements
        {
            get { return mDef.ElementTypes; }
        }

        public int ElementCount
        {
            get { return mDef.ElementCount; }
        }

        public string Icon
        {
            get { return mDef.IconNameId; }
        }

        public DragonSelectionListElementMediator.DragonRarity Rarity
        {
            get
            {
                // Buckets by the order of the global Rarity enum: Unique or higher maps to Unique,
                // Rare or higher to Rare, everything else to Normal.
                if (mDef.Rarity >= global::Rarity.Unique)
                    return DragonSelectionListElementMediator.DragonRarity.Unique;
                if (mDef.Rarity >= global::Rarity.Rare)
                    return DragonSelectionListElementMediator.DragonRarity.Rare;
                return DragonSelectionListElementMediator.DragonRarity.Normal;
            }
        }

        public DragonSelectionListElementMediator.DragonAvailability Availability
        {
            get { return mAvailability; }
            set
            {
                if (mAvailability == value) return;

                mAvailability = value;

                // Handlers receive null rather than a list of slots.
                if (OnAvailabilityChange != null) OnAvailabilityChange(null);
            }
        }

        public event Action<List<DLFDragonsTeamDragonSelectSlot>> OnAvailabilityChange;

        /// <summary>
        /// Priority: any current activity wins, with Storage mapped to Storage and every other
        /// activity to Activity. Next comes the level requirement; only then is the dragon
        /// Available.
        /// </summary>
        public DragonSelectionListElementMediator.DragonAvailability CheckDragon()
        {
            if (mDragon.ActivityType.HasValue)
            {
                switch (mDragon.ActivityType.Value)
                {
                    case DragonObjectModel.Activity.Storage:
                        return DragonSelectionListElementMediator.DragonAvailability.Storage;
                    default:
                        return DragonSelectionListElementMediator.DragonAvailability.Activity;
                }
            }
            if (CheckDragonAvailabilityByLevel())
            {
                return DragonSelectionListElementMediator.DragonAvailability.Level;
            }
            return DragonSelectionListElementMediator.DragonAvailability.Available;
        }

        /// <summary>
        /// True means the level is too low. For example, with a required level of 10, a level 9
        /// dragon gives true and therefore Level availability.
        /// </summary>
        protected virtual bool CheckDragonAvailabilityByLevel()
        {
            return Level < Locator.Def.DLFCommonDefinition.DragonLevelForBattleRequire;
        }

        public DragonObjectModel Dragon
        {
            get { return mDragon; }
        }

        public DragonDefinition Def
        {
            get { return mDef; }
        }
    }
}
