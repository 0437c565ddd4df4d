using System;

public interface IView : IDisposable
{
    //Container provides services for View's and Mediator's links
    void SetContainer(IServiceContainer container);

    /// <summary>
    /// Applies the window permissions to the view.
    /// </summary>
    void SetPermissions(GuiWindowPermissions permissonsRead);
}

public interface IView<in T> : IView where T : IViewModel
{
    void SetViewModel(T model);
}
