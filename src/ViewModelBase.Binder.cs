// GUI framework: a view model's binder to the models it watches (through
// IModelBindingService), released when the view model is disposed.
using Parsing;

public partial class ViewModelBase
{
    private ModelBindingService.Binder _binder;

    protected ModelBindingService.Binder Binder
    {
        get { return _binder ?? (_binder = new ModelBindingService.Binder(Use<IModelBindingService>())); }
    }

    partial void ReleaseBinder()
    {
        if (_binder != null)
            _binder.Release();
    }
}
