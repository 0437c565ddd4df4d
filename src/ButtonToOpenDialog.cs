/*
 * On start, hooks an empty click handler to the attached UIButton and loads shared logic. When
 * loading finishes, it fills Config from fake data, gets or creates a ResourceLoader and adds a
 * NativeDialogManager. It then builds a SharedController and a DataCenter around one dispatcher,
 * publishes the model through Locator.GlobalModel and initializes the GUI manager.
 */
using UnityEngine;

public class ButtonToOpenDialog : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick));

	    InitEnv();
	}

    void onClick()
    {
    }

	private void InitEnv()
	{
		  SharedLogicLoader logicLoader = new SharedLogicLoader();
		  logicLoader.LogicLoaded += LogicLoaded;
		  logicLoader.Load();
	}

	private void LogicLoaded(ASharedLogicLoader _loader)
	{
        Config.Instance.Initialize(FakeData.I.Config());

	    ResourceLoader loader = CreateLoader();

        NativeDialogManager d = gameObject.AddComponent<NativeDialogManager>();
        ContextEventDispatcher dispatcher = new ContextEventDispatcher();
	    var SharedController = new SharedController(_loader, dispatcher, null, "test");
	    // The dispatcher passed to SharedController is the same instance given to DataCenter here.
	    var model = new DataCenter(dispatcher, _loader.GetDefinitions(), SharedController, d.ActionListener);

        Locator.GlobalModel = model;
        GUIManager.I.InitNoEnv();
	}

    /// <summary>
    /// Reuses a ResourceLoader already in the scene if one exists; otherwise creates one on a new
    /// GameObject with PersistentObject. Either way Init runs before it is returned.
    /// </summary>
    private ResourceLoader CreateLoader()
    {
        var loader = FindObjectOfType(typeof(ResourceLoader)) as ResourceLoader;
        if (loader != null)
        {
            loader.Init();
            return loader;
        }

        GameObject loaderGo = new GameObject("ResourceLoader");
        loaderGo.AddComponent<PersistentObject>();
        loader = loaderGo.AddComponent<ResourceLoader>();
        loader.Init();
        return loader;
    }
}
