/// <summary>
/// A scenario step that ends when an event of type T is published: the target view model subscribes
/// for it and the scenario service is told to check its custom steps.
/// </summary>
public class CustomDispatcherEventStep<T> : IScenarioStep where T : IEvent
{
    private readonly IEventDispatcher mDispatcher;
    private readonly IViewModel mTarget;
    private readonly IScenarioService mScenarioService;
    private bool mHappened;

    public CustomDispatcherEventStep(IEventDispatcher dispatcher, IViewModel target, IScenarioService scenarioService)
    {
        mDispatcher = dispatcher;
        mTarget = target;
        mScenarioService = scenarioService;
        mDispatcher.Subscribe<T>(target, OnEvent);
    }

    public T Event { get; private set; }

    public IView View
    {
        get { return null; }
    }

    public bool IsStepAffected(StepAffectCondition condition)
    {
        return mHappened && condition.Condition == StepCondition.Custom;
    }

    public void SetViewForCondition(StepAffectCondition condition, IView view)
    {
    }

    private void OnEvent(T anEvent)
    {
        if (mHappened)
        {
            return;
        }
        mHappened = true;
        Event = anEvent;
        mDispatcher.Unsubscribe(mTarget);
        mScenarioService.CheckCustomCondition();
    }
}
