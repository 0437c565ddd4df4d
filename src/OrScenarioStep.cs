using System.Linq;

/// <summary>
/// A scenario step that ends when any of its steps would: it holds the view of the step that ended it.
/// </summary>
public class OrScenarioStep : IScenarioStep
{
    private readonly IScenarioStep[] mSteps;

    public OrScenarioStep(params IScenarioStep[] steps)
    {
        mSteps = steps;
    }

    public IView View { get; private set; }

    public IScenarioStep AffectedStep { get; private set; }

    public bool IsStepAffected(StepAffectCondition condition)
    {
        return mSteps.Any(step => step.IsStepAffected(condition));
    }

    public void SetViewForCondition(StepAffectCondition condition, IView view)
    {
        AffectedStep = mSteps.FirstOrDefault(step => step.IsStepAffected(condition));
        if (AffectedStep != null)
        {
            AffectedStep.SetViewForCondition(condition, view);
            View = AffectedStep.View;
        }
    }
}
