// GUI framework: one drop-down open at a time; asking again for the one
// open from the same source closes it instead (and gives null). A closed one is destroyed by the
// GUI manager.
using UnityEngine;

public class GuiDropDownManager : ServiceBase, IGuiDropDownManager
{
    private IView _open;
    private int _sourceId;

    public T TryCreateView<T>(GameObject parent = null, GameObject prefab = null, IViewModel viewModel = null,
        bool forceCreate = false, int sourceId = 0) where T : class, IView
    {
        bool sameSource = _open != null && !_open.IsDisposed && _sourceId == sourceId;
        if (_open != null && !_open.IsDisposed)
            _open.Close();
        _open = null;
        if (sameSource && !forceCreate)
            return null;
        var gui = Use<IGuiManager>();
        var view = gui.CreateView<T>(parent, prefab, viewModel);
        view.CloseHandler += OnClosed;
        _open = view;
        _sourceId = sourceId;
        return view;
    }

    private void OnClosed(IView view)
    {
        if (_open == view)
            _open = null;
    }
}
