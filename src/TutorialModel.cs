// Tutorial model: the tutorial state as the shared logic keeps it, in the
// storage's quests (the tutorial runs until last_tutor_quest is completed or done).
public class TutorialModel : AContextEventHandler, IDataCenterModel
{
    private const string LastTutorQuest = "last_tutor_quest";

    private bool _completed;
    private bool _done;
    private bool _started;
    private bool _completePending;
    private ISharedController _sharedController;

    public TutorialModel(IServiceContainer container) : base(container)
    {
        // A start begins outside the tutorial (the flag is static) until the saved quests say otherwise.
        InTutorial = false;
        container.Use<IContextEventDispatcher>().AddHandler("quests", this);
    }

    /// <summary>True from the first state that leaves the last tutorial quest unfinished, until it is finished.</summary>
    public static bool InTutorial { get; private set; }

    /// <summary>The tutorial flag the older views read; the same state.</summary>
    public static bool InTutorialOld
    {
        get { return InTutorial; }
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        bool empty = propertyValue == null || propertyValue.IsNull;
        if (splitPropertyName.Length == 1)
        {
            _completed = !empty && Has(propertyValue, "completed");
            _done = !empty && Has(propertyValue, "done");
        }
        else if (splitPropertyName[1] == "completed" || splitPropertyName[1] == "done")
        {
            bool finished = splitPropertyName.Length == 2 ? !empty && propertyValue.IsObject && propertyValue.HasProperty(LastTutorQuest) && !propertyValue[LastTutorQuest].IsNull
                : splitPropertyName[2] == LastTutorQuest ? !empty : (splitPropertyName[1] == "completed" ? _completed : _done);
            if (splitPropertyName[1] == "completed")
                _completed = finished;
            else
                _done = finished;
        }
        bool wasInTutorial = InTutorial;
        InTutorial = !_completed && !_done;
        // The quest is finished inside a command, and the completion runs commands of its own
        // (the day's reward): it waits until that command is processed.
        if (wasInTutorial && !InTutorial && _started)
            _completePending = true;
    }

    private void OnEventProcessingComplete(string name, System.Collections.Generic.Dictionary<string, object> parameters)
    {
        if (!_completePending)
            return;
        _completePending = false;
        TutorialHelper.Complete();
    }

    /// <summary>The boot's environment of the tutorial; the views reach it as a service too.</summary>
    public TutorialHelper TutorialHelper { get; private set; }

    public void SetData(TutorialHelper helper, ISharedController sharedController, ToolManager toolManager)
    {
        TutorialHelper = helper;
        _sharedController = sharedController;
        _sharedController.OnEventProcessingComplete += OnEventProcessingComplete;
#pragma warning disable 618
        Container.RegisterInstance<TutorialHelper>(helper);
        Container.RegisterInstance<ITutorialService>(helper);
#pragma warning restore 618
    }

    /// <summary>Once the map is up: a finished tutorial completes now, a running one when its last quest is finished.</summary>
    public void StartOrContinue()
    {
        _started = true;
        if (!InTutorial)
            TutorialHelper.Complete();
    }

    /// <summary>The player skips the tutorial: it ends here and completes.</summary>
    public void SkipTutorial()
    {
        InTutorial = false;
        if (_started)
            TutorialHelper.Complete();
    }

    public void Uninit()
    {
        Container.Use<IContextEventDispatcher>().RemoveHandler("quests", this);
        _started = false;
        _completePending = false;
        if (_sharedController != null)
            _sharedController.OnEventProcessingComplete -= OnEventProcessingComplete;
        TutorialHelper = null;
    }

    private static bool Has(AJSValue quests, string state)
    {
        if (!quests.IsObject || !quests.HasProperty(state))
            return false;
        AJSValue ids = quests[state];
        return ids.IsObject && ids.HasProperty(LastTutorQuest) && !ids[LastTutorQuest].IsNull;
    }
}
