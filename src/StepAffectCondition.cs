// GUI framework: what happened to which view, matched against a scenario's
// waiting step.
using System;

public class StepAffectCondition
{
    public StepAffectCondition(StepCondition condition, Type viewType)
    {
        Condition = condition;
        ViewType = viewType;
    }

    public StepCondition Condition { get; private set; }

    public Type ViewType { get; private set; }
}
