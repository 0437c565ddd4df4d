/*
 * Declares a disposable view model that notifies property and list changes, invokes actions, and
 * links to parent and child view models.
 */
using System;

public interface IViewModel : IPropertyChanged, IActionInvoker, IListNotifier , IDisposable  {
    void AddChild(IViewModel child);
    void AddParent(IViewModel parent);
    bool CanRefreshBindings { get; }
}
