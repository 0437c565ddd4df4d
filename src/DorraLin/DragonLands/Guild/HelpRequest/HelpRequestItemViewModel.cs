// Help request row model: one item of the help request definition, whether
// the player may ask for it now (level, open request, cooldown), and the request itself as the
// guild's SendHelpRequest command; the cooldown skip as ReleaseHelpCooldown.
using System;
using Assets.Scripts.GameData.Definitions.GuildHelp;
using Common.Models;
using Garsatia.Gui;
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;

namespace DorraLin.DragonLands.Guild.HelpRequest
{
    internal class HelpRequestItemViewModel : ViewModelBase
    {
        private readonly ViewAction _removalWarning = new ViewAction();
        private readonly ViewAction _switchToMarket = new ViewAction();
        private readonly ViewAction _costWarning = new ViewAction();
        private HelpRequestItemDefinition.Item _item;

        public HelpRequestItemViewModel(IServiceContainer container, IViewModelFactory factory)
            : base(container, factory)
        {
            CreatePreviousRequestRemovalWarning = _removalWarning.Raise;
            SwitchToMarket = _switchToMarket.Raise;
            CreateResourceCostWarning = _costWarning.Raise;
        }

        /// <summary>Asks the view to warn that the open request will be replaced.</summary>
        public Action CreatePreviousRequestRemovalWarning { get; private set; }

        /// <summary>Asks the view to close the dialog for the market.</summary>
        public Action SwitchToMarket { get; private set; }

        /// <summary>Asks the view to check the request's cost and confirm it.</summary>
        public Action CreateResourceCostWarning { get; private set; }

        public void SetItem(HelpRequestItemDefinition.Item item)
        {
            _item = item;
            GuildLocal local = Use<IDataCenter>().Guild.Local;
            if (local != null)
            {
                Binder.BindProperty(local, l => l.HelpCooldown, (o, n) => Refresh());
                Binder.BindDictionary(local, l => l.ResourceCooldowns, (e, k, c) => Refresh());
            }
            Refresh();
        }

        public IPlayerModel GetPlayerModel()
        {
            return Use<IDataCenter>().PlayerModel;
        }

        public CanRequestHelpQueryData CanRequestHelp()
        {
            return Use<IGuildSharedLogicQueries>().CanRequestHelp(new GuildHelpRequestArguments { ItemId = _item.Id });
        }

        /// <summary>With a request of the player's still open, the view warns first; otherwise the cost check runs.</summary>
        public void TryRequestItem()
        {
            if (!IsAvailable)
                return;
            GuildMember member = Use<IDataCenter>().Guild.PlayerGuildMember;
            if (member != null && member.HelpRequestId > 0)
                CreatePreviousRequestRemovalWarning();
            else
                CreateResourceCostWarning();
        }

        /// <summary>Sends the request; the argument is the confirmation dialog's "don't ask again" state, which changes nothing here.</summary>
        public void RequestItem(bool dontAskAgain)
        {
            Use<IGuildSharedLogicCommands>().SendHelpRequest(new GuildHelpRequestArguments { ItemId = _item.Id });
            ItemRequested = true;
            PropertyChanged(() => ItemRequested);
        }

        public void ConfirmSpeedUp(ISpeedUpCompatible speedUp)
        {
            Use<IGuildSharedLogicCommands>().ReleaseHelpCooldown(new ReleaseHelpCooldownArguments { ItemId = _item.Id, ReleaseRequest = false });
            Refresh();
        }

        public bool ItemRequested { get; private set; }

        public string ItemName { get { return Use<ILocale>().GetString(_item.ResourceId); } }

        public string SpriteName { get { return _item.ResourceId; } }

        public int Count { get { return _item.Count; } }

        public bool CountVisibility { get { return _item.Count > 1; } }

        public int LevelRequired { get { return _item.MinimumLevelAvailable; } }

        public bool IsAvailableDueLevel
        {
            get
            {
                int level = GetPlayerModel().Level;
                return level >= _item.MinimumLevelAvailable && level <= _item.MaximumLevelAvailable;
            }
        }

        /// <summary>Storage room is the shared logic's to judge (StorageFull answers the request).</summary>
        public bool IsAvailableDueMaximumStorage { get { return true; } }

        public bool IsAvailableDueMaximumAmount { get { return _item.Count > 0; } }

        public bool IsAvailable
        {
            get { return IsAvailableDueLevel && IsAvailableDueMaximumStorage && IsAvailableDueMaximumAmount && !IsSpeedUpAvailable; }
        }

        /// <summary>The longer of the guild help cooldown and this resource's cooldown, in ms.</summary>
        public double WaitTime
        {
            get
            {
                Cooldown cooldown = ActiveCooldown;
                return cooldown == null ? 0 : cooldown.WaitTime;
            }
        }

        public float WaitedTimePercent
        {
            get
            {
                Cooldown cooldown = ActiveCooldown;
                return cooldown == null || cooldown.Duration <= 0 ? 1f : (float)(1 - cooldown.WaitTime / cooldown.Duration);
            }
        }

        public string WaitTimeAsText
        {
            get
            {
                TimeSpan wait = TimeSpan.FromMilliseconds(WaitTime);
                return string.Format("{0:00}:{1:00}:{2:00}", (int)wait.TotalHours, wait.Minutes, wait.Seconds);
            }
        }

        public bool IsSpeedUpAvailable { get { return WaitTime > 0; } }

        public int SpeedUpPrice { get { return _item.CooldownSkipPrice; } }

        public string SpeedUpLabelText { get { return SpeedUpPrice.ToString(); } }

        public string RequestButtonText { get { return Use<ILocale>().GetString("help_request_item_button"); } }

        public bool AskForRealSpendConfirmation { get { return !_item.IsFreeRequest; } }

        /// <summary>The resource the request is paid with (its icon has its name); none, empty, for a request that costs nothing.</summary>
        public string ResourcePaidByResourceId { get { return _item.RequestPaidByResource ?? string.Empty; } }

        public string ResourcePaidByTextureName { get { return ResourcePaidByResourceId; } }

        public bool ShowPayedByResourceIcon { get { return !_item.IsFreeRequest; } }

        public string ResourcePaidByResourceWarningText
        {
            get { return Use<ILocale>().Get("request_payed_by_resource_warning_text", _item.RequestPaidByResourceQuantity); }
        }

        private Cooldown ActiveCooldown
        {
            get
            {
                GuildLocal local = Use<IDataCenter>().Guild.Local;
                if (local == null)
                    return null;
                Cooldown result = local.HelpCooldown != null && local.HelpCooldown.WaitTime > 0 ? local.HelpCooldown : null;
                ResourceCooldown resource;
                if (local.ResourceCooldowns != null && _item.ResourceId != null && local.ResourceCooldowns.TryGetValue(_item.ResourceId, out resource)
                    && resource.WaitTime > 0 && (result == null || resource.WaitTime > result.WaitTime))
                    result = resource;
                return result;
            }
        }

        private void Refresh()
        {
            PropertyChanged(() => WaitTime);
            PropertyChanged(() => IsSpeedUpAvailable);
            PropertyChanged(() => SpeedUpLabelText);
            PropertyChanged(() => ItemName);
            PropertyChanged(() => SpriteName);
            PropertyChanged(() => IsAvailableDueLevel);
            PropertyChanged(() => IsAvailableDueMaximumStorage);
            PropertyChanged(() => IsAvailableDueMaximumAmount);
            PropertyChanged(() => IsAvailable);
            PropertyChanged(() => Count);
            PropertyChanged(() => CountVisibility);
            PropertyChanged(() => LevelRequired);
            PropertyChanged(() => RequestButtonText);
            PropertyChanged(() => ResourcePaidByTextureName);
            PropertyChanged(() => ShowPayedByResourceIcon);
        }
    }
}
