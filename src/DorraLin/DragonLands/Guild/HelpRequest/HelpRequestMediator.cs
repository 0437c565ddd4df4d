/*
 * Runs the guild help-request dialog. On creation it wires the close and info buttons and spawns
 * one child item view under the grid for each entry in the view model's HelpItems. It then lays
 * out the grid and resets the scroll view. Each child gets its own child view model, with this
 * dialog's view model added as a parent. Close is also bound to the view model's OnLostGuild.
 */
using Assets.Scripts.GameData.Definitions.GuildHelp;

using Garsatia.Core.Config;
using Garsatia.Gui;

using UnityEngine;

namespace DorraLin.DragonLands.Guild.HelpRequest
{
	[PlatformSpecificView(RunPlatform.Develop |
	            RunPlatform.Android |
	            RunPlatform.iOS |
	            RunPlatform.Amazon |
	            RunPlatform.Wp, typeof(HelpRequestMediator), "DialogGuildHelpRequest")]
	class HelpRequestMediator : View<HelpRequestViewModel>
	{
		#region GUI
		[SerializeField]
		UIButton _closeButton = null;

		[SerializeField]
		UIButton _infoButton = null;

		[SerializeField]
		UIGrid _itemsGrid = null;

		[SerializeField]
		UIScrollView _scrollView = null;
		#endregion

		const string InfoTitleKey = "help_request_dialog_title";
		const string InfoBodyKey = "help_request_dialog_info";

		#region View 			
		public HelpRequestMediator()
		{
		}

		public override global::ViewType ViewType 
		{
			get
			{
				return global::ViewType.Dialog;
			}
		}
		#endregion

		#region View lifecycle
		public override void OnCreate()
		{
			Events.Map(_closeButton.onClick, Close);

			Events.Map(_infoButton.onClick, () =>
			{
				var dialog = 
					this.Use<IGuiManager>().CreateView<DialogHelperInfoMediator>(this.gameObject);

				// Init takes the body text first and the title second.
				dialog.Init(this.Use<ILocale>().GetString(InfoBodyKey),
				            this.Use<ILocale>().GetString(InfoTitleKey));
			});
		
			foreach (var item in ViewModel.HelpItems)
			{				
				this.Use<IGuiManager>().CreateView<HelpRequestItemMediator>(_itemsGrid.gameObject, 
				                                               viewModel : CreateViewModelForHelpItem(item));
			}
				
			// This has to run after every item is spawned, because the grid arranges only the
			// children that exist when it repositions.
			PositionItemsOnGrid();
			_scrollView.ResetPosition();
		}

		protected override void PrepareBindings()
		{
			BindAction(Close, ViewModel.OnLostGuild);
		}
		#endregion
	
		#region Implementation
		IViewModel CreateViewModelForHelpItem(HelpRequestItemDefinition.Item item)
		{
			var result = ViewModel.CreateChildViewModel<HelpRequestItemViewModel>();
			result.SetItem(item);
			// The parent link is added after SetItem, so the child has its item before it is
			// linked.
			result.Parents.Add(ViewModel);

			return result;
		}

		void PositionItemsOnGrid()
		{
			_itemsGrid.enabled = true;
			_itemsGrid.Reposition();
			// The immediate Reposition lays out the grid now, and repositionNow asks the grid for
			// another layout pass on a later update.
			_itemsGrid.repositionNow = true;
		}
		#endregion
	}
}
