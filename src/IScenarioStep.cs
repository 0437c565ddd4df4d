/// <summary>
/// Scenario step that checks whether a condition affects it and takes a view for that condition.
/// </summary>
public interface IScenarioStep {
    bool IsStepAffected(StepAffectCondition condition);

    IView View {get;}

    void SetViewForCondition(StepAffectCondition condition, IView view);
}
