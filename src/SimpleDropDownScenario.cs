/// <summary>
/// Drop-down scenario using the base view model and base behaviour unchanged.
/// </summary>
public class SimpleDropDownScenario : DropDownButtonScenario<DropDownButtonScenarioViewModel>
{
    
}
