// GUI framework: a scenario step that waits until a view of type T is
// created or closed (or the next frame, or a custom check), and then holds that view.
using System;

public class SimpleScenarioStep<T> : IScenarioStep where T : class, IView
{
    private readonly StepCondition _condition;

    public SimpleScenarioStep(StepCondition condition)
    {
        _condition = condition;
    }

    public T View { get; private set; }

    IView IScenarioStep.View
    {
        get { return View; }
    }

    public bool IsStepAffected(StepAffectCondition condition)
    {
        if (condition.Condition != _condition)
            return false;
        return condition.ViewType == null || typeof(T).IsAssignableFrom(condition.ViewType);
    }

    public void SetViewForCondition(StepAffectCondition condition, IView view)
    {
        if (view is T)
            View = (T)view;
    }
}
