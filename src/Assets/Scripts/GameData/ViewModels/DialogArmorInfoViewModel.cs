/*
 * Shows one armor item in a dialog, optionally comparing an older and a newer snapshot of its
 * level, experience, attack and defense. Init stores the armor and up to two snapshots, and
 * ArmorViewState is then derived from which snapshots are null. That state decides how experience,
 * progress text and displayed stats are computed. Required experience comes from the shared logic
 * query, per level and rarity, and the current scene, amulet definitions and the models pool come
 * from services resolved through Use. ExpData tracks level and experience for a progress bar, and
 * ArmorSnapshot captures an armor's stats at one moment.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.GameData.ViewModels
{
    public class DialogArmorInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until Init runs, and most getters dereference it, so Init must come before
        /// any binding reads this view model.
        /// </summary>
        public ArmorModel CurrentArmor { get; private set; }

        public DialogArmorInfoViewModel(Container container, IViewModelFactory factory) : base(container, factory)
        {
        }

        public string ArmorName
        {
            get { return CurrentArmor.Definition.Name; }
        }

        public string ArmorIconId
        {
            get { return CurrentArmor.Definition.IconId; }
        }

        public IEnumerable<KeyValuePair<ArmorModel.InsertedAmulet, int>> GetSlotsData
        {
            get
            {
                // Outside battle the loop covers every slot the armor has unlocked. In battle it
                // covers indices 0 to Slots.Count-1, so only as many indices as amulets are
                // actually present.
                var availableSlots = this.Use<ISceneUpdater>().CurrentScene != GameScene.Battle ?
                    CurrentArmor.AvailableSlots : CurrentArmor.Slots.Count;

                for (int i = 0; i < availableSlots; i++)
                {
                    // TryGetValue leaves value null for an empty slot, so each pair is (amulet or
                    // null, slot index), with the index as the Value.
                    ArmorModel.InsertedAmulet value = null;
                    CurrentArmor.Slots.TryGetValue(i, out value);
                    yield return new KeyValuePair<ArmorModel.InsertedAmulet, int>(value, i);
                }
            }
        }

        public Rarity Rarity
        {
            get { return CurrentArmor.Definition.Rarity; }
        }

        public bool IsMaxLevel
        {
            get { return CurrentArmor.Level >= CurrentArmor.MaxLevel; }
        }

        public bool AmuletListVisible
        {
            get
            {
                // The list is hidden only in battle when the armor carries no amulets.
                return this.Use<ISceneUpdater>().CurrentScene != GameScene.Battle || CurrentArmor.Slots.Count > 0;
            }
        }

        public int CurrentElement()
        {
            // Only amulets in slots whose index is below the element slot count for the
            // definition's element mask take part. For example, a count of 2 keeps slots 0 and 1
            // and ignores slot 2; the kept TypeIds are then applied to the defined elements.
            var availableSlotsCount = this.Use<ISharedLogicQuery>().Armors.GetElementSlotsCount(DefinedElements);
            var insertedAmulets = CurrentArmor.Slots.Where(amulet => amulet.Key < availableSlotsCount)
                                    .Select(amulet => amulet.Value.TypeId).ToList();
            var element = this.Use<ISharedLogicQuery>().Amulets.ApplyAmuletElements(DefinedElements, insertedAmulets);
            return element;
        }

        public int CurrentExp
        {
            get
            {
                // Both compare states read OldSnapshot, so they need the old snapshot to be
                // non-null.
                switch (ArmorViewState)
                {
                    case ArmorViewState.NoCompareData:
                        return CurrentArmor.Experience;
                    case ArmorViewState.OneCompareData:
                    case ArmorViewState.TwoCompareData:
                        return OldSnapshot.Experience;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        public ExpData NewExpData
        {
            // A new ExpData is built on every read, and it needs NewSnapshot to be non-null.
            get { return new ExpData(NewSnapshot, CurrentArmor, this.Use<ISharedLogicQuery>()); }
        }

        public ExpData OldExpData
        {
            get { return new ExpData(OldSnapshot, CurrentArmor, this.Use<ISharedLogicQuery>()); }
        }

        /// <summary>
        /// Total experience gained between the snapshots is found by summing the requirement of
        /// each level from the old level up to, but not including, the new level, then subtracting
        /// the old leftover and adding the new one. Example: old level 3 with 40 exp, new level 5
        /// with 10 exp, requirements 100 and 150 give 250 - 40 + 10 = 220.
        /// </summary>
        public int GetExperienceDelta()
        {
            var expDelta = 0;
            for (var lvl = OldSnapshot.Level; lvl < NewSnapshot.Level; lvl++)
            {
                var needXP = this.Use<ISharedLogicQuery>().Armors.CalculateRequiredXP(lvl, CurrentArmor.Definition.Rarity);
                expDelta += needXP;
            }

            expDelta -= OldSnapshot.Experience;
            expDelta += NewSnapshot.Experience;
            return expDelta;
        }

        public int NeedExp
        {
            get
            {
                switch (ArmorViewState)
                {
                    case ArmorViewState.NoCompareData:
                       return this.Use<ISharedLogicQuery>().Armors.CalculateRequiredXP(CurrentArmor.Level, CurrentArmor.Definition.Rarity);
                    case ArmorViewState.OneCompareData:
                    case ArmorViewState.TwoCompareData:
                       var scene = this.Use<ISceneUpdater>().CurrentScene;
                        // In battle the current armor level is used instead of the old snapshot's,
                        // which matches the level label built in FillADL.
                        return this.Use<ISharedLogicQuery>().Armors.CalculateRequiredXP(scene == GameScene.Battle ? CurrentArmor.Level : OldSnapshot.Level, CurrentArmor.Definition.Rarity);
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        public int NextExp
        {
            get
            {
                // This is the requirement at the new snapshot's level, so it needs NewSnapshot.
                return this.Use<ISharedLogicQuery>().Armors.CalculateRequiredXP(NewSnapshot.Level, CurrentArmor.Definition.Rarity);
            }
        }

        public ArmorShowData ArmorShowData
        {
            get
            {
                // A fresh object is built on each read. Progress is set only in the first two
                // states, so it stays null in TwoCompareData, where ChangeExp shows the gained
                // experience instead.
                var res = new ArmorShowData();
                switch (ArmorViewState)
                {
                    case ArmorViewState.NoCompareData:
                        res.ArmorLevel = Locale.Get("level_label", CurrentArmor.Level);
                        res.ArmorAttack = CurrentArmor.Attack.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        res.ArmorDefence = CurrentArmor.Defense.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        res.Progress = string.Format("{0}/{1}", CurrentExp, NeedExp);
                        break;
                    case ArmorViewState.OneCompareData:
                        FillADL(res);
                        res.Progress = string.Format("{0}/{1}", CurrentExp, NeedExp);
                        res.ChangeExp = "0";
                        break;
                    case ArmorViewState.TwoCompareData:
                        FillADL(res);
                        res.ShowLevelUp = OldSnapshot.Level != NewSnapshot.Level;
                        // A tolerance is used so that floating-point noise between double stats
                        // does not light the up-arrow.
                        res.ShowAtckUp = System.Math.Abs(OldSnapshot.Attack - NewSnapshot.Attack) > 0.0001;
                        res.ShowDefUp = System.Math.Abs(OldSnapshot.Defense - NewSnapshot.Defense) > 0.0001;
                        var summaryExp = GetExpCount();
                        res.ChangeExp = summaryExp.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
                return res;
            }
        }

        /// <summary>
        /// Gives the same total as GetExperienceDelta, starting from the difference in leftover
        /// experience and adding each full level's requirement.
        /// </summary>
        private int GetExpCount()
        {
            var expCount = NewSnapshot.Experience - OldSnapshot.Experience;
            for (int i = OldSnapshot.Level; i < NewSnapshot.Level; i++)
            {
                var expLimit = this.Use<ISharedLogicQuery>().Armors.CalculateRequiredXP(i, CurrentArmor.Definition.Rarity);
                expCount += expLimit;
            }
            return expCount;
        }

        /// <summary>
        /// Fills the level, attack and defense strings for the compare states. The level follows
        /// the battle rule, while attack and defense always come from the old snapshot.
        /// </summary>
        private void FillADL(ArmorShowData res)
        {
            var scene = this.Use<ISceneUpdater>().CurrentScene;
            res.ArmorLevel = string.Format(Locale.Instance.GetString("level_label"), scene == GameScene.Battle ? CurrentArmor.Level : OldSnapshot.Level);
            res.ArmorAttack = OldSnapshot.Attack.ToString(System.Globalization.CultureInfo.InvariantCulture);
            res.ArmorDefence = OldSnapshot.Defense.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool IsSuitableDragonOwned
        {
            get
            {
                // The armor's element bitmask is passed as is to the pool query.
                return this.Use<IDataCenter>().ModelsPool.DoWeOwnDragonsOfElements(CurrentArmor.Definition.Elements);
            }
        }

        public SmelteryMapObjectModel SmelteryMapObjectModel
        {
            get
            {
                return this.Use<IDataCenter>().ModelsPool.GetSmeltery();
            }
        }

        /// <summary>
        /// The fields are assigned before the notifications because every notified getter reads
        /// CurrentArmor. Only these five properties are announced here, and the rest are read on
        /// demand.
        /// </summary>
        public void Init(ArmorModel armor, ArmorSnapshot oldSnapshot, ArmorSnapshot newSnapshot)
        {
            NewSnapshot = newSnapshot;
            OldSnapshot = oldSnapshot;
            CurrentArmor = armor;
            PropertyChanged(() => ArmorName);
            PropertyChanged(() => ArmorIconId);
            PropertyChanged(() => Rarity);
            PropertyChanged(() => IsMaxLevel);
            PropertyChanged(() => AmuletListVisible);
        }

        public int DefinedElements
        {
            get { return CurrentArmor.Definition.Elements; }
        }

        public ArmorViewState ArmorViewState
        {
            get
            {
                // Both snapshots null gives NoCompareData, both set gives TwoCompareData, and
                // exactly one set gives OneCompareData.
                if (OldSnapshot == null && NewSnapshot == null)
                    return ArmorViewState.NoCompareData;
                if (OldSnapshot != null && NewSnapshot != null)
                    return ArmorViewState.TwoCompareData;
                return ArmorViewState.OneCompareData;
            }
        }

        public ArmorSnapshot OldSnapshot { get; private set; }
        public ArmorSnapshot NewSnapshot { get; private set; }

        public int ItemId { get { return CurrentArmor.ItemId; } }

        public AmuletDefinition GetAmuletDef(ArmorModel.InsertedAmulet amuletModel)
        {
            // An empty slot maps to a null definition rather than a lookup.
            if (amuletModel == null)
                return null;
            return this.Use<IDataCenter>().Definitions.Amulets.GetAmulet(amuletModel.TypeId);
        }

        /// <summary>
        /// Lazily yields one child view model per index produced by GetSlotsData. Empty slots get a
        /// null Def together with their slot number.
        /// </summary>
        public IEnumerable<IViewModel> CreateAmuletSlotItemsVm()
        {
            foreach (var model in GetSlotsData)
            {
                var vm = this.CreateChildViewModel<AmuletSlotItemViewModel>();
                vm.Def = GetAmuletDef(model.Key);
                vm.Slot = model.Value;
                yield return vm;
            }
        }
    }

    /// <summary>
    /// Plain holder of the formatted strings and highlight flags read by the armor dialog.
    /// </summary>
    public class ArmorShowData
    {
        public string ArmorLevel { get; set; }
        public string ArmorAttack { get; set; }
        public string ArmorDefence { get; set; }
        public string Progress { get; set; }
        public string ChangeExp { get; set; }
        public bool ShowLevelUp { get; set; }
        public bool ShowAtckUp { get; set; }
        public bool ShowDefUp { get; set; }
    }

    /// <summary>
    /// Level and experience counter for a progress display. The snapshot constructor uses the query
    /// passed in, while the model constructor uses SharedLogicQuery.Instance.
    /// </summary>
    public class ExpData
    {
        private readonly ISharedLogicQuery _sharedLogicQuery;

        public ExpData(ArmorSnapshot snapshot, ArmorModel model, ISharedLogicQuery sharedLogicQuery)
        {
            _sharedLogicQuery = sharedLogicQuery;
            CurrentExp = snapshot.Experience;
            NextExp = _sharedLogicQuery.Armors.CalculateRequiredXP(snapshot.Level, model.Definition.Rarity);
            Level = snapshot.Level;
            Rarity = model.Definition.Rarity;
        }

        public ExpData(ArmorModel model)
        {
            _sharedLogicQuery = SharedLogicQuery.Instance;
            CurrentExp = model.Experience;
            NextExp = _sharedLogicQuery.Armors.CalculateRequiredXP(model.Level, model.Definition.Rarity);
            Level = model.Level;
            Rarity = model.Definition.Rarity;
        }

        private Rarity Rarity { get; set; }

        public void AddExp(int exp)
        {
            // Before adding, the counter checks whether the stored experience already meets the
            // current level's requirement. If it does, it levels up, carries the excess over, and
            // does not add that call's exp. Example: limit 100 and CurrentExp 90, AddExp(30) gives
            // 120; then AddExp(5) gives Level+1 and CurrentExp 20.
            var expLimit = _sharedLogicQuery.Armors.CalculateRequiredXP(Level, Rarity);
            if (CurrentExp >= expLimit)
            {
                Level++;
                CurrentExp = CurrentExp - expLimit;
                NextExp = _sharedLogicQuery.Armors.CalculateRequiredXP(Level, Rarity);
            }
            else
            {
                CurrentExp += exp;
            }
        }

        public int Level { get; private set; }

        public int CurrentExp { get; private set; }

        public int NextExp { get; private set; }

        public string ProgressText { get { return string.Format("{0}/{1}", CurrentExp, NextExp); } }
    }

    /// <summary>
    /// Immutable record of an armor's level, experience, attack and defense. GetArmorSnapshot reads
    /// them from the armor at call time.
    /// </summary>
    public class ArmorSnapshot
    {
        public ArmorSnapshot(int level, int experience, double attack, double defense)
        {
            Level = level;
            Experience = experience;
            Attack = attack;
            Defense = defense;
        }

        public int Level { get; private set; }

        public int Experience { get; private set; }

        public double Attack { get; private set; }

        public double Defense { get; private set; }

        public static ArmorSnapshot GetArmorSnapshot(ArmorModel armor)
        {
            return new ArmorSnapshot(armor.Level, armor.Experience, armor.Attack, armor.Defense);
        }
    }
}
