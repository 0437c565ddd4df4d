// LibrarySelectDragonScenario: the library dialog's change-dragon scenario; it moves the dialog to the next dragon the library may upgrade.
using System.Collections.Generic;

public class LibrarySelectDragonScenario : ScenarioBase<LibrarySelectDragonScenarioViewModel>
{
    public override IEnumerable<IScenarioStep> Scenario()
    {
        ViewModel.SelectNextDragon();
        yield break;
    }
}
