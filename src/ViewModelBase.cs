// GUI framework: the newer view model base - services from the container,
// PropertyChanged(() => P) notifications for the views bound to it, and its parent and child
// view models. Views of View<ViewModelBase> get a plain one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

public partial class ViewModelBase : IViewModel
{
    protected readonly IServiceContainer _container;
    protected readonly IViewModelFactory _viewModelFactory;
    private readonly List<IViewModel> _children = new List<IViewModel>();
    private readonly List<IViewModel> _parents = new List<IViewModel>();

    protected ViewModelBase(IServiceContainer container, IViewModelFactory factory)
    {
        _container = container;
        _viewModelFactory = factory;
        CanRefreshBindings = true;
    }

    public event PropertyEventHandler OnPropertyChanged;

    event PropertyEventHandler IPropertyChanged.PropertyChanged
    {
        add { OnPropertyChanged += value; }
        remove { OnPropertyChanged -= value; }
    }

    public event ListEventHandler OnListChanged;

    public virtual bool CanRefreshBindings { get; protected set; }

    public bool IsDisposed { get; private set; }

    public List<IViewModel> Children
    {
        get { return _children; }
    }

    public List<IViewModel> Parents
    {
        get { return _parents; }
    }

    public void AddChild(IViewModel child)
    {
        if (!_children.Contains(child))
            _children.Add(child);
    }

    public void AddParent(IViewModel parent)
    {
        if (!_parents.Contains(parent))
            _parents.Add(parent);
    }

    /// <summary>A new view model of type TC, linked to this one as its child.</summary>
    public TC CreateChildViewModel<TC>() where TC : class, IViewModel
    {
        var child = _viewModelFactory.CreateViewModel<TC>();
        AddChild(child);
        child.AddParent(this);
        return child;
    }

    /// <summary>The nearest ancestor view model of type TP, or null.</summary>
    public TP FindParent<TP>() where TP : class, IViewModel
    {
        var seen = new HashSet<IViewModel>();
        var queue = new Queue<IViewModel>(_parents);
        while (queue.Count > 0)
        {
            var parent = queue.Dequeue();
            if (!seen.Add(parent))
                continue;
            var found = parent as TP;
            if (found != null)
                return found;
            var withParents = parent as ViewModelBase;
            if (withParents != null)
                withParents._parents.ForEach(queue.Enqueue);
        }
        return null;
    }

    protected T Use<T>() where T : class, IServiceBase
    {
        return _container.Use<T>();
    }

    /// <summary>Tells the bound views that the property named by the expression has changed.</summary>
    protected void PropertyChanged<TP>(Expression<Func<TP>> property)
    {
        var body = property.Body;
        var convert = body as UnaryExpression;
        if (convert != null)
            body = convert.Operand;
        PropertyChanged(((MemberExpression)body).Member.Name);
    }

    protected void PropertyChanged(string propertyName)
    {
        var handler = OnPropertyChanged;
        if (handler != null)
            handler(propertyName);
    }

    protected void ListChanged(EventArgs args)
    {
        var handler = OnListChanged;
        if (handler != null)
            handler(this, args);
    }

    public void Dispose()
    {
        if (IsDisposed)
            return;
        IsDisposed = true;
        OnDispose();
        ReleaseBinder();
        OnPropertyChanged = null;
        OnListChanged = null;
        _children.Clear();
        _parents.Clear();
    }

    protected virtual void OnDispose()
    {
    }

    partial void ReleaseBinder();
}
