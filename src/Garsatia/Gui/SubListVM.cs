// GUI framework: a view model that keeps one element view model a model
// dictionary entry, sorted, and rebuilds them when the dictionary changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Parsing;

namespace Garsatia.Gui
{
    /// <summary>What a SubListView reads of its view model.</summary>
    public interface ISubListVM<TElement> : IViewModel
    {
        List<TElement> Items { get; }
    }

    public abstract class SubListVM<TItem, TElement> : ViewModelBase, ISubListVM<TElement> where TElement : class, IViewModel
    {
        /// <summary>
        /// Rebuilds Items from the current dictionary. It is null while no source is set.
        /// </summary>
        private Action _rebuild;
        /// <summary>
        /// The entity whose bindings are released when the source changes or the view model is
        /// disposed.
        /// </summary>
        private INotifyingEntity _source;

        protected SubListVM(IServiceContainer container, IViewModelFactory factory)
            : base(container, factory)
        {
            Items = new List<TElement>();
        }

        /// <summary>The element view models, in CompareViewModels order.</summary>
        public List<TElement> Items { get; private set; }

        /// <summary>Follows the entity's dictionary: one element a value, made again on each change.</summary>
        protected void SetSource<TEntity, TKey>(TEntity entity, Expression<Func<TEntity, Dictionary<TKey, TItem>>> dictionaryExpression) where TEntity : INotifyingEntity
        {
            // Any earlier source is released first, so only one dictionary drives the list.
            ReleaseSource();
            // The expression is compiled once. The rebuild closure then reads the dictionary fresh
            // on each change and treats null as empty.
            Func<TEntity, Dictionary<TKey, TItem>> read = dictionaryExpression.Compile();
            _source = entity;
            _rebuild = () => Fill((read(entity) ?? new Dictionary<TKey, TItem>()).Values);
            // Every dictionary event, whatever its kind and key, rebuilds the whole list.
            Binder.BindDictionary(entity, dictionaryExpression, (e, key, item) => _rebuild());
            _rebuild();
        }

        protected void Clear()
        {
            ReleaseSource();
            // Disposes all current elements and leaves Items empty.
            Fill(Enumerable.Empty<TItem>());
        }

        protected abstract void InitializeViewModel(TItem item, TElement viewModel);

        /// <summary>
        /// The default makes all elements equal. List.Sort is not stable, so their order is then
        /// not guaranteed.
        /// </summary>
        protected virtual int CompareViewModels(TElement x, TElement y)
        {
            return 0;
        }

        private void Fill(IEnumerable<TItem> items)
        {
            // Old elements leave Children and are disposed before new ones are made, so no element
            // survives a rebuild.
            foreach (TElement old in Items)
            {
                Children.Remove(old);
                old.Dispose();
            }
            var made = new List<TElement>();
            foreach (TItem item in items.ToList())
            {
                TElement element = CreateChildViewModel<TElement>();
                InitializeViewModel(item, element);
                made.Add(element);
            }
            // The list is sorted before Items is replaced, so bound views only ever see the
            // finished list. The change is raised on every rebuild, even when nothing differs.
            made.Sort(CompareViewModels);
            Items = made;
            PropertyChanged(() => Items);
        }

        private void ReleaseSource()
        {
            if (_source != null)
                Binder.Release(_source);
            _source = null;
            _rebuild = null;
        }

        protected override void OnDispose()
        {
            ReleaseSource();
            base.OnDispose();
        }
    }
}
