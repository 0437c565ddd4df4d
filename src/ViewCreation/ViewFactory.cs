// GUI framework: builds a view - its prefab (from [PlatformSpecificView],
// loaded through ResourceStorage; a scenario has none), the view component on it, the container
// and the view model - and tears it down again.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ViewCreation
{
    public class ViewFactory : ServiceBase, IViewFactory
    {
        /// <summary>
        /// The cast holds because Create returns either a view of T or of the one concrete subclass
        /// that Concrete finds for an abstract T.
        /// </summary>
        public T CreateView<T>(GameObject parent = null, GameObject prefab = null, IViewModel viewModel = null) where T : IView
        {
            return (T)CreateView(typeof(T), parent, prefab, viewModel);
        }

        public IView CreateView(Type type, GameObject parent = null, GameObject prefab = null, IViewModel viewModel = null)
        {
            // Both options are always set here, so a new object is always made, even under a
            // parent; SnapToParent is not set, so the prefab keeps its own position and scale.
            var options = CreationOptions.CreateGameObject | CreationOptions.GuiCreation;
            return Create(type, parent, viewModel, prefab, options);
        }

        public IView Create(Type type, GameObject parent, IViewModel viewModel, GameObject prefab, CreationOptions creationOptions)
        {
            type = Concrete(type);
            string prefabName = string.Empty;
            // With no parent there is nothing to put the view on, so an object is made even when
            // CreateGameObject is off.
            bool makeObject = (creationOptions & CreationOptions.CreateGameObject) != 0 || parent == null;
            if (prefab == null && makeObject && GetViewType(type) != ViewType.Scenario)
            {
                // A type missing from GuiMediatorsMap has no prefab name, and this throws
                // NullReferenceException.
                if (!GuiMediatorsMap.Shared.TryGetValue(type, out prefabName))
                    throw new NullReferenceException(string.Format("Undefined prefab for view: {0}!", type));
                prefab = ResourceStorage.Instance.Get<GameObject>(prefabName);
            }
            GameObject go;
            if (prefab != null)
                go = NGUITools.AddChild(parent, prefab);
            else if (makeObject)
            {
                // Scenario views and views made without a prefab get an empty object named after
                // the view type.
                go = new GameObject(type.Name);
                if (parent != null)
                    go.transform.SetParent(parent.transform, false);
            }
            else
                go = parent;
            // Only the local position and scale are reset, and only when SnapToParent is passed;
            // rotation is left as it is.
            if ((creationOptions & CreationOptions.SnapToParent) != 0)
            {
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
            // Made inactive while it is wired, so its Awake runs once it has its container and
            // view model.
            bool active = go.activeSelf;
            // When the view goes on the parent itself, the parent is never switched off.
            if (go != parent)
                go.SetActive(false);
            // A view component that is already on the prefab is used; one is added only when there
            // is none.
            var view = (IView)(go.GetComponent(type) ?? go.AddComponent(type));
            view.SetContainer(Container);
            var factory = Use<IViewModelFactory>();
            // A view model passed in must be an instance of the view's ViewModelType, or this
            // throws ArgumentException.
            if (viewModel == null)
                viewModel = factory.CreateViewModel(view.ViewModelType);
            else if (!view.ViewModelType.IsInstanceOfType(viewModel))
                throw new ArgumentException(string.Format("ViewModel for {0} wrong. Expected: {1}, Received: {2}",
                    type, view.ViewModelType, viewModel.GetType()));
            // The child views of the prefab get their view models with this one, and are created after it.
            var children = go.GetComponentsInChildren<MonoBehaviour>(true).OfType<IView>().Where(v => v != view && !v.ContainsViewModel).ToList();
            view.SetViewModel(viewModel, factory);
            view.PrefabName = prefabName;
            if (go != parent)
                go.SetActive(active);
            view.OnCreate();
            view.EnableOnceLateUpdateCall();
            // Children that had no view model before SetViewModel and have one after it get
            // OnCreate here, after the parent's OnCreate.
            foreach (IView child in children.Where(c => c.ContainsViewModel))
            {
                child.OnCreate();
                child.EnableOnceLateUpdateCall();
            }
            Use<IScenarioService>().OnViewCreated(view);
            return view;
        }

        public void DestroyView(IView viewBase)
        {
            // Null and already disposed views are skipped, so calling this twice does nothing the
            // second time.
            if (viewBase == null || viewBase.IsDisposed)
                return;
            var component = viewBase.Component;
            viewBase.Dispose();
            // The Unity null check skips a component whose object is already destroyed.
            if (component)
                Object.Destroy(component.gameObject);
        }

        public ViewType GetViewType(Type type)
        {
            // The view is built without running any constructor, so ViewType must work on an
            // object whose fields all hold their defaults.
            return ((IView)RuntimeHelpers.GetUninitializedObject(Concrete(type))).ViewType;
        }

        // A view opened by its abstract base (DialogMarketMediatorBase) is the one view of that kind, as its prefab holds it.
        private static Type Concrete(Type type)
        {
            if (!type.IsAbstract)
                return type;
            Type concrete;
            if (!sConcrete.TryGetValue(type, out concrete))
                sConcrete[type] = concrete = type.Assembly.GetTypes().Single(t => !t.IsAbstract && type.IsAssignableFrom(t));
            return concrete;
        }

        private static readonly Dictionary<Type, Type> sConcrete = new Dictionary<Type, Type>();
    }
}
