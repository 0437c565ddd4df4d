/*
 * View service that tries to create a view of type T; every parameter after the type has a default
 * value.
 */
using UnityEngine;


public interface IGuiDropDownManager : IViewService
{
    T TryCreateView<T>(GameObject parent = null, GameObject prefab = null, IViewModel viewModel = null,
        bool forceCreate = false, int sourceId = 0) where T : class, IView;
}
