/*
 * Shows a library boost badge: the view model works out whether a library_boost event applies to
 * one upgrade parameter, quality and level, how many percent it adds and how long it has left. The
 * view copies those three values onto its widgets through bindings. A timer subscription made in
 * the view model's constructor calls Refresh on every tick, which raises change notifications for
 * all three properties so the bound widgets re-read them. Init triggers the same refresh once the
 * inputs are set.
 */
using Assets.Scripts.Gui.CrossPromo;
using GameData.Definitions;
using UnityEngine;
using UnityEngine.UI;
using Garsatia.Gui;
using LibraryUpgradesDefinition = GameData.Definitions.LibraryUpgradesDefinition;
using EventManager = GameData.Definitions.EventManager;

namespace Assets.Scripts.Gui.Dialog.Library
{
    public class LibraryEventPanel : View<LibraryEventPanelVM>
    {
        [SerializeField]
        private GameObject _root;
        [SerializeField]
        private Text _percentText;
        [SerializeField]
        private Text _durationText;

        private float _eventPercent;

        /// <summary>
        /// Visibility is the active flag of _root itself, so the getter reports the object's own
        /// state, not whether it is visible in the hierarchy.
        /// </summary>
        public bool EventVisible
        {
            get { return _root.activeSelf; }
            set { _root.SetActive(value); }
        }

        public float EventPercent
        {
            get { return _eventPercent; }
            set
            {
                _eventPercent = value;
                // The raw percent goes into the localized template, and the field keeps it for the
                // getter.
                _percentText.text = Locale.Get("library_percent_template", value);
            }
        }

        public string EventDuration
        {
            get { return _durationText.text; }
            set { _durationText.text = value; }
        }

        public override ViewType ViewType
        {
            get { return ViewType.ChildComponent; }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => EventVisible, vm => vm.EventVisible);
            Bind(() => EventPercent, vm => vm.EventPercent);
            Bind(() => EventDuration, vm => vm.EventDuration);
        }
    }

    public class LibraryEventPanelVM : ViewModelBase
    {
        private bool _forceHide;
        private LibraryUpgradesDefinition.LibraryUpgradeParameter _parameter;
        private LibraryUpgradesDefinition.LibraryUpgradeQuality _quality;
        private int _level;

        public LibraryEventPanelVM(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
            // Each tick of this subscription calls Refresh, with an interval of 100 in the timer
            // service's units, so the countdown and visibility stay current while the event runs.
            Use<ITimersService>().Subscribe(100, Refresh, false);
        }

        public void Init(LibraryUpgradesDefinition.LibraryUpgradeParameter parameter, LibraryUpgradesDefinition.LibraryUpgradeQuality quality, int level)
        {
            _parameter = parameter;
            _quality = quality;
            _level = level;

            Refresh();
        }

        public bool ForceHide
        {
            get { return _forceHide; }
            set
            {
                _forceHide = value;
                // Only visibility is re-notified here; the percent follows on the next Refresh.
                PropertyChanged(() => EventVisible);
            }
        }

        /// <summary>
        /// All four conditions must hold and are checked left to right, so Bonus is read only when
        /// the level is below Levels.Count - 1. For example, with 5 levels only levels 0 to 3 can
        /// show the badge.
        /// </summary>
        public bool EventVisible { get { return !_forceHide && Use<IActiveEventsHolder>().GetActiveEvent(EventManager.EventTypes.library_boost) != null && ParameterDef.Levels.Count -1 > _level && Bonus > 0; } }

        private LibraryUpgradesDefinition.LibraryUpgradeParameterDefinition ParameterDef
        {
            get { return Use<IDataCenter>().Definitions.LibraryUpgrades.Parameters[_parameter]; }
        }

        public float Bonus
        {
            get
            {
                var levelData = ParameterDef.Levels[_level];
                var parameterByLevel = levelData.Qualities[_quality];
                // The bonus is the extra success chance the event gives: 0.35 during the event
                // minus 0.20 normally gives 0.15.
                return parameterByLevel.SuccessChanceDuringEvent - parameterByLevel.SuccessChance;
            }
        }

        public float EventPercent
        {
            get
            {
                if(!EventVisible)
                    return 0;

                // Turns the fraction into a whole percent: 0.153 becomes 15.3, which rounds to 15.
                return Mathf.Round(Bonus * 100);
            }
        }

        public string EventDuration
        {
            get
            {
                var libraryEvent = Use<IActiveEventsHolder>().GetActiveEvent(EventManager.EventTypes.library_boost);
                if (libraryEvent == null)
                    return string.Empty;

                // The remaining time is passed to the formatter as whole milliseconds.
                return ToolHelper.MsToTime((long) libraryEvent.ActiveLifetime.GetTimeLeft().TotalMilliseconds, true);
            }
        }

        private void Refresh()
        {
            PropertyChanged(() => EventVisible);
            PropertyChanged(() => EventPercent);
            PropertyChanged(() => EventDuration);
        }
    }
}
