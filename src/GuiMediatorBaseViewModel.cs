/*
 * Adds a typed view model and one-way bindings from view model properties to view setters on top
 * of the mediator base. SetViewModel stores the model once, subscribes to its change event and
 * calls PrepareBindings. There subclasses register setters under the last member name of an
 * expression, and a change notification with that name runs each of its setters. Child IView
 * components without a model get one from the factory, linked as a child of every enclosing model;
 * this is skipped for scenario views and when the caller asks not to. OnDispose disposes nested
 * views, then unsubscribes and disposes the model, then runs the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

public abstract class GuiMediatorBaseViewModel<T> : GuiMediatorBase, IView
    where T: class, IViewModel
{
    public T ViewModel
    {
        get
        {
            // Reading this before SetViewModel throws; IsHaveViewModel lets callers check first.
            if (!IsHaveViewModel)
            {
                throw new NullReferenceException("Try use ViewModel before init");
            }
            return _viewModel;
        }
    }
    
    public void SetViewModel(IViewModel model, IViewModelFactory factory, bool fillForChildren = true)
    {
        // Only the first model is accepted. With no model yet, ReleaseOldViewModel here only
        // resets the bindings.
        if (!IsHaveViewModel)
        {
            _factory = factory;
            ReleaseOldViewModel();
            // The cast throws if model is not a T.
            _viewModel = (T)model;
            _viewModel.OnPropertyChanged += ViewModelOnOnPropertyChanged;
            // PrepareBindings runs after subscribing, so bindings registered there see every later
            // change. Nothing applies the current values at this point.
            PrepareBindings();
        }
        // Children are also filled when a model was already set, so calling again picks up child
        // views added since, while those already set up are skipped.
        if (!fillForChildren || ViewType == ViewType.Scenario)
        {
            return;
        }
        FillViewModelsForChildren();
    }

    public Type ViewModelType
    {
        get { return typeof(T);}
    }

    public bool IsHaveViewModel
    {
        get { return _viewModel != null; }
    }

    protected void FillViewModelsForChildren()
    {
        FillForCurrentTransform(transform, new List<IViewModel> {_viewModel});
    }

    protected void FillForCurrentTransform(Transform currentTransform, List<IViewModel> parents)
    {
        // The search covers inactive objects and the transform's own components. That means the
        // current view is found too, but it is skipped because it already has a model.
        var subViews = currentTransform.GetComponentsInChildren<MonoBehaviour>(true).OfType<IView>().ToArray();
        foreach (var subView in subViews)
        {
            if (subView == null || subView.ContainsViewModel)
            {
                continue;
            }
            subView.SetContainer(_container);
            var childViewModel = _factory.CreateViewModel(subView.ViewModelType);
            // false stops the child from walking its own subtree, because the recursive call below
            // does that with the full parent chain.
            subView.SetViewModel(childViewModel, _factory, false);
            // Each child gets its own copy of the list, so siblings never become each other's
            // parents. For a root model R, child view C and its child G: C is linked to R, then
            // the recursive call links G to both R and C. When the outer loop reaches G, it
            // already has a model and is skipped.
            var list = parents.ToList();
            list.ForEach(x =>
            {
                x.AddChild(childViewModel);
                childViewModel.AddParent(x);
            });
            list.Add(childViewModel);
            FillForCurrentTransform(((MonoBehaviour)subView).transform, list);
        }
    }

    private void ReleaseOldViewModel()
    {
        if (_viewModel != null)
        {
            _viewModel.OnPropertyChanged -= ViewModelOnOnPropertyChanged;
            _viewModel.Dispose();
        }
        // Bindings are thrown away with the old model, so they must be registered again for a new
        // one.
        _bindings = new Dictionary<string, List<IPair<T>>>();
    }

    protected virtual void PrepareBindings()
    {
    }

    private void ViewModelOnOnPropertyChanged(string property)
    {
        List<IPair<T>> actions;
        // A notification for a name with no bindings is ignored.
        _bindings.TryGetValue(property, out actions);

        if (actions != null)
        {
            actions.ForEach(a => a.Execute(ViewModel));
        }
    }

    protected override void OnDispose()
    {
        if (_container != null)
        {
            var timersService = _container.Use<Assets.Scripts.Gui.CrossPromo.ITimersService>();
            // The service may be missing, so it is checked before anything held for this view is
            // released.
            if (timersService != null)
                timersService.TryRelease(this);
        }
        // Nested views, including inactive ones, are disposed before this view's own model is
        // released. This component is excluded so it does not dispose itself.
        var views = transform.GetComponentsInChildren<MonoBehaviour>(true)
            .OfType<IView>().Except(new []{ (IView)this }).ToArray();
        foreach (var view in views)
        {
            view.Dispose();
        }
        ReleaseOldViewModel();
        base.OnDispose();
    }

    /// <summary>
    /// The two-argument form: the binding is keyed by, and reads, the view model expression.
    /// </summary>
    protected void BindValueFromViewModelToView<TQ>(Action<TQ> setAction, Expression<Func<T, TQ>> bindingProp)
    {
        // The expression is compiled once when the binding is registered, not on each change.
        BindValueFromViewModelToView(setAction, bindingProp, bindingProp.Compile());
    }

    /// <summary>
    /// Runs every binding once with the view model's current values.
    /// </summary>
    protected void RefreshBindings()
    {
        if (!IsHaveViewModel)
        {
            return;
        }
        // The dictionary values and each list are both copied, so a setter that registers bindings
        // during the refresh does not break the loops.
        foreach (var actions in _bindings.Values.ToList())
        {
            actions.ToList().ForEach(a => a.Execute(_viewModel));
        }
    }

    public override void Update()
    {
        base.Update();
        // The check repeats every frame until the model reports CanRefreshBindings, and then the
        // refresh runs once.
        if (_refreshOnce && IsHaveViewModel && _viewModel.CanRefreshBindings)
        {
            _refreshOnce = false;
            RefreshBindings();
        }
    }

    public override void Close()
    {
        // The handler is captured before base.Close, so it still runs even if CloseHandler calls
        // ClearCloseHandler.
        var handler = _viewCloseHandler;
        base.Close();
        if (handler != null)
        {
            handler(this);
        }
    }

    public bool ContainsViewModel
    {
        get { return IsHaveViewModel; }
    }

    public IViewModel GetViewModel()
    {
        return _viewModel;
    }

    public Component Component
    {
        get { return this; }
    }

    IView IView.Next
    {
        get { return Next as IView; }
        // An IView that is not a GuiMediatorBase is stored as null.
        set { Next = value as GuiMediatorBase; }
    }

    string IView.PrefabName
    {
        get { return PrefabName; }
        set { PrefabName = value; }
    }

    /// <summary>
    /// The bindings run once with the current values on the next Update at which the view model
    /// allows it (CanRefreshBindings).
    /// </summary>
    public void EnableOnceLateUpdateCall()
    {
        _refreshOnce = true;
    }

    event Action<IView> IView.CloseHandler
    {
        add { _viewCloseHandler += value; }
        remove { _viewCloseHandler -= value; }
    }

    public void ClearCloseHandler()
    {
        _viewCloseHandler = null;
        CloseHandler = null;
    }

    public GuiWindowPermissions Permissions { get; private set; }

    public void SetPermissions(GuiWindowPermissions permissions)
    {
        Permissions = permissions;
    }

    protected void BindValueFromViewModelToView<TQ>( Action<TQ> setAction,
        Expression<Func<T, TQ>> bindingProp, Func<T, TQ> bindingExpr)
    {
        var expression = bindingExpr;
        // The key is the text after the last dot of the expression body. So x => x.Stats.Health is
        // keyed as "Health" and runs on any "Health" notification from the model, and two paths
        // ending in the same name share one key.
        var lastProp = bindingProp.Body.ToString().Split(new[] { '.' }).Last();
        if (!_bindings.ContainsKey(lastProp))
        {
            _bindings[lastProp] = new List<IPair<T>>();
        }

        // Several setters may share a key, and they run in the order they were registered.
        _bindings[lastProp].Add(new BindingPair<TQ, T>(setAction, expression));
    }


    private Dictionary<string, List<IPair<T>>> _bindings = new Dictionary<string, List<IPair<T>>>();
    private Action<IView> _viewCloseHandler;
    private bool _refreshOnce;
    private IViewModelFactory _factory;
    private T _viewModel;

    void IView.SetContainer(IServiceContainer container)
    {
        SetContainer(container);
    }
}
