// GUI framework: the view of a SubListVM; one TView an element under
// ContentTransform, the no-items mark while the list is empty, and OnOnceLateUpdate once after each
// rebuild, in the frame's LateUpdate, for the subclass to lay the elements out.
using System.Collections.Generic;
using UnityEngine;

namespace Garsatia.Gui
{
    public abstract class SubListView<T, TElement, TView> : ListViewBase<T, TElement>
        where T : class, ISubListVM<TElement> where TElement : class, IViewModel where TView : class, IView
    {
        private bool _laidOut = true;

        public abstract GameObject NoItemsLabel { get; }

        public abstract Transform ContentTransform { get; }

        private List<TElement> Items
        {
            get { return ViewModel.Items; }
            set
            {
                RebuildElementViews<TView>(ContentTransform.gameObject, value);
                if (NoItemsLabel != null)
                    NoItemsLabel.SetActive(value == null || value.Count == 0);
                _laidOut = false;
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Items, vm => vm.Items);
        }

        protected virtual void LateUpdate()
        {
            if (_laidOut)
                return;
            _laidOut = true;
            OnOnceLateUpdate();
        }

        protected virtual void OnOnceLateUpdate()
        {
        }
    }
}
