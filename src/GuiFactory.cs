/*
 * Builds GUI mediators from a map of mediator type to prefab name. Create looks up the prefab and
 * loads it, then CreateInternal adds it under the parent, gives the mediator the service container
 * and attaches a view model. Init must run before Create, because CreateInternal passes the
 * container stored by Init to each mediator. The view model is either the one the caller supplies,
 * checked against the exact type the view expects, or a new one from the injected factory.
 * DestroyGui disposes a mediator before destroying its GameObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuiFactory : IGuiFactory
{
    /// <summary>
    /// This is filled by injection, not by the constructor. CreateInternal needs it whenever a view
    /// is created without a model.
    /// </summary>
    [Inject]
    private IViewModelFactory viewModelFactory;

    protected Dictionary<Type, string> mMediatorToPrefab = new GuiMediatorsMap();

    private IServiceContainer _container;

    public GuiFactory()
    {
    }

    public void Init(IServiceContainer container, IQuestHintAction questHintAction, TutorialObjectRegister tutorialObjectRegister)
    {
        // questHintAction may be null, and then null is passed on. container must not be null,
        // because its data center is read here.
        ResourceGUIHelper.Init(questHintAction != null? questHintAction.Pool : null, container.Use<IDataCenter>().Definitions);
        _container = container;
    }

    public T Create<T>(GameObject parent, IViewModel viewModel = null, GameObject viewPrefab = null, bool createGO = true) where T : GuiMediatorBase
    {
        return Create(typeof(T), parent, viewModel, viewPrefab, createGO) as T;
    }

    public GuiMediatorBase Create(Type type, GameObject parent, IViewModel viewModel, GameObject viewPrefab = null, bool createGO = true)
    {
        Type mediatorType = type;
        string prefabName = string.Empty;
        // A prefab is looked up only when the caller gave none and createGO is true. When createGO
        // is false and no prefab is given, CreateInternal makes an empty GameObject with the
        // component added, and PrefabName stays empty.
        if (viewPrefab == null && createGO)
        {
            if (!mMediatorToPrefab.TryGetValue(mediatorType, out prefabName))
            {
                // A mediator type with no map entry fails here, before anything is instantiated.
                throw new NullReferenceException(string.Format("Undefined prefab for mediator: {0}!", mediatorType));
            }
            PlayerPreferences.SaveRecentGui(prefabName);
            viewPrefab = ResourceStorage.Instance.Get<GameObject>(prefabName);
        }
        var mediator = CreateInternal(parent, viewPrefab, viewModel, type);
        if (mediator == null)
        {
            throw new NullReferenceException(string.Format("Mediator {0} and asset {1} not link in prefab script!", mediatorType, prefabName));
        }
        // PrefabName is set before OnCreate, so OnCreate overrides that register tutorial objects
        // already have the right prefix.
        mediator.PrefabName = prefabName;
        mediator.OnCreate();
        return mediator;
    }

    private GuiMediatorBase CreateInternal(GameObject container, GameObject viewPrefab, IViewModel viewModel, Type type)
    {
        GuiMediatorBase mediator = null;
        if (viewPrefab != null)
        {
            // The prefab is instantiated as a child of container. Only its root object is
            // searched, so the mediator component must sit on the prefab's root.
            GameObject viewGO = NGUITools.AddChild(container, viewPrefab);
            mediator = viewGO.GetComponent<GuiMediatorBase>();
        }
        else
        {
            GameObject viewGO = new GameObject("template");
            // Without a prefab, the new GameObject is not parented under container.
            mediator = (GuiMediatorBase)viewGO.AddComponent(type);
        }
        mediator.SetContainer(_container);
        var viewLink = mediator as IView;
        // A mediator that is not an IView gets no view model.
        if (viewLink == null)
        {
            return mediator;
        }
        if (viewModel == null)
        {
            viewLink.SetViewModel(viewModelFactory.CreateViewModel(viewLink.ViewModelType), viewModelFactory);
        }
        else
        {
            // The type must match exactly. A subclass of the expected view model type is also
            // rejected.
            if (viewModel.GetType() != viewLink.ViewModelType)
            {
                throw new ArgumentException(string.Format("ViewModel for {0} wrong. " +
                    "Expected: {1}, Received: {2}", mediator.GetType(), viewLink.ViewModelType, viewModel.GetType()));
            }
            viewLink.SetViewModel(viewModel, viewModelFactory);
        }
        return mediator;
    }

    public virtual void DestroyGui(GuiMediatorBase guiMediatorBase)
    {
        if (guiMediatorBase != null)
        {
            // Dispose runs while the GameObject still exists. The OnDestroy call to Dispose that
            // follows Destroy is then a no-op because IsDisposed is already set.
            guiMediatorBase.Dispose();
            UnityEngine.Object.Destroy(guiMediatorBase.gameObject);
        }
    }

    public Dictionary<Type, string> MeditorToPrefab
    {
        get { return mMediatorToPrefab; }
    }
}
