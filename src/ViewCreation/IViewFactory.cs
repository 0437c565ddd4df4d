/*
 * Creates and destroys views by type, with optional parent, prefab and view model; Create takes
 * every argument explicitly, including CreationOptions.
 */
namespace ViewCreation {
	using System;
	using UnityEngine;

	/// <summary>
	/// Members are single bits so they combine, for example CreateGameObject | GuiCreation is 0x5;
	/// Empty is 0, meaning no option.
	/// </summary>
	[Flags]
	public enum CreationOptions {
		Empty = 0,
		CreateGameObject = 0x1,
		AddRootViewComponent = 0x2,
		GuiCreation = 0x4,
		SnapToParent = 0x08
	}

	public interface IViewFactory : IViewService, IServiceBase {
		T CreateView<T>(GameObject parent = null, GameObject prefab = null, IViewModel viewModel = null) where T : IView;

		IView CreateView(Type type, GameObject parent = null, GameObject prefab = null, IViewModel viewModel = null);
		
		IView Create(Type type, GameObject parent, IViewModel viewModel, GameObject prefab,
			CreationOptions creationOptions);

		void DestroyView(IView viewBase);

		ViewType GetViewType(Type type);
	}
}
