/*
 * Shows the list of cross-promotion offers in a dialog. The bound element view models are rebuilt
 * as PromoOfferElementMediator children under the grid, and the title comes from the bound
 * captions. When the view model raises ElementsAvailabilityChanged, elements may have shown or
 * hidden themselves. The grid is then repositioned, and the scroll view springs back to its origin
 * if its offset now lies beyond the content.
 */
using Assets.Scripts.GameData.ViewModels;
using System.Collections.Generic;
using System.Linq.Expressions;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

namespace Assets.Scripts.Gui.CrossPromo
{
    [PlatformSpecificView(RunPlatform.All, typeof (PromoOffersDialogMediator), "PromoOffersDialog")]
    internal class PromoOffersDialogMediator : ListViewBase<PromoOffersDialogViewModel, PromoOfferElementViewModel>
    {
        [SerializeField] 
        private UILabel _titleLabel;
        [SerializeField] private Layout _grid;
        [SerializeField] private UIScrollView _scrollView;
        [SerializeField] private UIButton _closeButton;
        /// <summary>
        /// Margin subtracted from the content height before it is compared with the scroll offset
        /// in InvalidateLayout.
        /// </summary>
        private double _visibleSpaceHeight = 20;
        private List<PromoOfferElementViewModel> _elementViewModels;
        private Captions _captions;

        public override ViewType ViewType 
        {
            get { return ViewType.Dialog; }
        }

        private void Start()
        {
            Events.Map(_closeButton.onClick, Close);
        }

        protected override void PrepareBindings()
        {
            Bind(() => Captions, p => p.Captions);
            Bind(() => ElementViewModels, vm => vm.ElementViewModels);
            // The handler is attached next to the bindings so the layout is recomputed whenever
            // any element's availability changes.
            ViewModel.ElementsAvailabilityChanged += InvalidateLayout;
        }

        private List<PromoOfferElementViewModel> ElementViewModels
        {
            get { return _elementViewModels; }
            set
            {
                _elementViewModels = value;
                RebuildElementViews<PromoOfferElementMediator>(_grid.gameObject, value);
            }
        }

        private Captions Captions
        {
            get { return _captions; }
            set
            {
                _captions = value;
                _titleLabel.text = value.OfferWindowTitle;
            }
        }

        /// <summary>
        /// Example: content bounds of height 300 give a limit of 280, and a scroll offset y of 290
        /// is past it, so a SpringPanel with target zero moves the view back. A SpringPanel is
        /// added on first use, and one that is already enabled is left alone so its current target
        /// is not reset.
        /// </summary>
        private void InvalidateLayout()
        {
            _grid.Reposition();
            var boundsOfTable = NGUIMath.CalculateRelativeWidgetBounds(_grid.transform, false);
            if (_scrollView.transform.localPosition.y > boundsOfTable.size.y - _visibleSpaceHeight)
            {
                var panel = _scrollView.GetComponent<SpringPanel>();
                if (panel == null)
                {
                    panel = _scrollView.gameObject.AddComponent<SpringPanel>();
                }
                if (!panel.enabled)
                {
                    panel.target = Vector3.zero;
                    panel.enabled = true;
                }
            }
        }
    }
}
