// GUI framework: a view that shows a list of element view models, one
// element view each under a parent object.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Garsatia.Gui
{
    public abstract class ListViewBase<T, TElement> : View<T> where T : class, IViewModel where TElement : class, IViewModel
    {
        private readonly List<IView> _elementViews = new List<IView>();

        /// <summary>The element views made before are destroyed; one of type TView is made under the parent for each view model.</summary>
        protected void RebuildElementViews<TView>(GameObject parent, IEnumerable<TElement> viewModels) where TView : class, IView
        {
            var factory = _container.Use<ViewCreation.IViewFactory>();
            foreach (var view in _elementViews)
                factory.DestroyView(view);
            _elementViews.Clear();
            if (viewModels == null)
                return;
            var gui = _container.Use<IGuiManager>();
            foreach (var viewModel in viewModels.ToList())
                _elementViews.Add(gui.CreateView<TView>(parent, null, viewModel));
        }
    }
}
