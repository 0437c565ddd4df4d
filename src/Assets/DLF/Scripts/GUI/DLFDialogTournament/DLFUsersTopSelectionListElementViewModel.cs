/*
 * Backs one row of the tournament top list by wrapping a Data record (place, user, battle points)
 * as display values for a bound view. SetItem drops earlier bindings, stores the record and
 * announces every property. Loading then happens in two stages. When the user info reports Loaded,
 * the user-derived values are re-announced and the avatar is requested. When the avatar reports
 * Loaded, the texture states are re-announced.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace Assets.DLF.Scripts.GUI.DLFDialogTournament
{
    public class DLFUsersTopSelectionListElementViewModel : ViewModelBase
    {
        public DLFUsersTopSelectionListElementViewModel( IServiceContainer container, IViewModelFactory factory ) : base( container, factory )
        {
        }

        /// <summary>
        /// Empty string when the user, social network or image is missing.
        /// </summary>
        internal string SocialSpriteName
        {
            get { return SocialAvailable ? _data.User.SocialNetwork.SocialImage : string.Empty; }
        }

        internal string Name
        {
            get { return _data.User.UserName; }
        }
        internal int Level
        {
            get { return _data.User.Level; }
        }

        internal string BattlePoints
        {
            get { return ToolHelper.StringifyValue( _data.BattlePoints ); }
        }
        internal string PlaceInTop
        {
            get { return ToolHelper.StringifyValue( _data.PlaceInTop ); }
        }
        /// <summary>
        /// For a place of 1 to 3 only the matching cup flag is true, and above 3 only ShowPlace.
        /// For example, place 2 sets only Cup2Available, place 7 only ShowPlace, and place 0 shows
        /// none.
        /// </summary>
        internal bool Cup1Available
        {
            get { return _data.PlaceInTop == 1; }
        }
        internal bool Cup2Available
        {
            get { return _data.PlaceInTop == 2; }
        }
        internal bool Cup3Available
        {
            get { return _data.PlaceInTop == 3; }
        }
        internal bool ShowPlace
        {
            get { return _data.PlaceInTop > 3; }
        }

        /// <summary>
        /// ThrobberActive, NoIconTextureAvailable and UserTextureAvailable exclude each other. A
        /// missing or unloaded avatar gives the throbber, a loaded avatar with a null Item gives
        /// the no-icon sprite, and a loaded Item gives the texture.
        /// </summary>
        internal bool ThrobberActive
        {
            get { return _avatar == null || !_avatar.Loaded; }
        }
        internal bool NoIconTextureAvailable
        {
            get { return !ThrobberActive && _avatar != null && _avatar.Item == null; }
        }
        internal Texture UserTexture
        {
            get
            {
                return UserTextureAvailable ? _avatar.Item : null;
            }
        }

        internal bool UserTextureAvailable
        {
            get { return _avatar != null && _avatar.Loaded && _avatar.Item != null; }
        }

        internal bool SocialAvailable
        {
            get { return _data.User != null && _data.User.SocialNetwork != null && _data.User.SocialNetwork.SocialImage != null; }
        }

        /// <summary>
        /// GuildName and GuildEmblem fall back to an empty string and null when this is false.
        /// </summary>
        internal bool HasGuild
        {
            get { return _data.User != null && _data.User.GuildInfo != null && _data.User.GuildInfo.GuildId.Value != null; }
        }

        internal string GuildName
        {
            get { return HasGuild ? _data.User.GuildInfo.Name : string.Empty; }
        }

        internal Guilds.Models.Emblem GuildEmblem
        {
            get { return HasGuild ? _data.User.GuildInfo.Emblem : null; }
        }

        internal bool SelfUser
        {
            get { return this.Use<IConfig>().UserId == _data.User.UserId; }
        }

        private DLFUsersTopSelectionListElementMediator.Data _data;

        /// <summary>
        /// Null until the user info has loaded, and reset to null by every SetItem.
        /// </summary>
        private DelayedLoadable<UserInfo, Texture> _avatar;

        internal void SetItem( DLFUsersTopSelectionListElementMediator.Data item )
        {
            // Releasing first drops the Loaded bindings of the previous item and its avatar, so a
            // late load for an old row cannot update this reused element.
            Binder.Release();

            _data = item;
            // Clearing the handle makes ThrobberActive true at once for the new item.
            _avatar = null;

            PropertyChanged( () => Name );
            PropertyChanged( () => Level );
            PropertyChanged( () => BattlePoints );
            PropertyChanged( () => PlaceInTop );
            PropertyChanged( () => UserTexture );
            PropertyChanged( () => UserTextureAvailable );
            PropertyChanged( () => HasGuild );
            PropertyChanged( () => GuildName );
            PropertyChanged( () => SocialAvailable );
            PropertyChanged( () => SocialSpriteName );
            PropertyChanged( () => GuildEmblem );
            PropertyChanged( () => Cup1Available );
            PropertyChanged( () => Cup2Available );
            PropertyChanged( () => Cup3Available );
            PropertyChanged( () => ShowPlace );
            PropertyChanged( () => SelfUser );

            PropertyChanged( () => ThrobberActive );
            PropertyChanged( () => NoIconTextureAvailable );

            Binder.BindProperty( item.User, u => u.Loaded, OnUserLoadedChanged );
            // The direct call handles the current Loaded value now; the binding above handles
            // later changes.
            OnUserLoadedChanged( item.User.Loaded, item.User.Loaded );
        }

        /// <summary>
        /// Builds a Tournament-screen menu that opens to the right with a centred arrow, aimed at
        /// this row's user id and name, with the Visit and InviteInGuild flags combined.
        /// </summary>
        internal DropDownGuildScenarioViewModel CreateDropDownViewModel()
        {
            DropDownGuildScenarioViewModel vm = new DropDownGuildScenarioViewModel( Common.Models.ScreenName.Tournament, _container, _viewModelFactory );
            vm.Initialize( null, null, DropDownSide.Right, ArrowAlign.Middle );
            vm.HybridId = _data.User.UserId;
            vm.UserName = Name;
            vm.AddStandartButtons( DropDownGuildScenarioViewModel.StandartButton.Visit | DropDownGuildScenarioViewModel.StandartButton.InviteInGuild );
            return vm;
        }

        private void OnUserLoadedChanged( bool oldVal, bool newVal )
        {
            // While the user is not loaded, nothing is refreshed and no avatar is requested.
            if ( newVal == false )
            {
                return;
            }

            PropertyChanged( () => Name );
            PropertyChanged( () => Level );
            PropertyChanged( () => HasGuild );
            PropertyChanged( () => GuildName );
            PropertyChanged( () => SocialAvailable );
            PropertyChanged( () => SocialSpriteName );
            PropertyChanged( () => GuildEmblem );

            _avatar = this.Use<IInfoLoadingService>().GetAvatarFromCacheOrDownload(_data.User);           

            Binder.BindProperty( _avatar, a => a.Loaded, OnAvatarLoadedChanged );
            // Same pattern as SetItem, so an avatar that is already loaded updates the row
            // immediately.
            OnAvatarLoadedChanged( _avatar.Loaded, _avatar.Loaded );
        }
        private void OnAvatarLoadedChanged( bool oldVal, bool newVal )
        {
            if ( newVal == false )
            {
                return;
            }

            PropertyChanged( () => UserTexture );
            PropertyChanged( () => UserTextureAvailable );
            PropertyChanged( () => NoIconTextureAvailable );
            PropertyChanged( () => ThrobberActive );
        }
    }
}
