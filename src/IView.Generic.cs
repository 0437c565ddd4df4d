/*
 * Adds permission setting to views and a typed view-model setter, contravariant in T.
 */
using System;

public partial interface IView : IDisposable
{
    void SetPermissions(GuiWindowPermissions permissonsRead);
}

public interface IView<in T> : IView where T : IViewModel
{
    void SetViewModel(T model);
}
