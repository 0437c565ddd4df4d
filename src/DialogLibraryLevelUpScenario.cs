// DialogLibraryLevelUpScenario: an upgrade from the library dialog at the quality chosen there; the shared logic checks it, then rolls it; a refusal is told in a message.
using System.Collections.Generic;
using Common.Models;
using Utils;

public class DialogLibraryLevelUpScenario : ScenarioBase<DialogLibraryLevelUpScenarioViewModel>
{
    public DialogLibraryView TargetView { get; set; }

    public override IEnumerable<IScenarioStep> Scenario()
    {
        var library = TargetView.ViewModel;
        var state = library.DefineUpgradeState(library.Quality);
        if (state == ErrorCode.Ok)
        {
            library.Upgrade();
            yield break;
        }
        Use<IGuiManager>().ShowDialog<DialogYesNoMediator>().InitOK(Locale.Instance.GetString("library_upgrade_title"),
            Locale.Instance.GetString("error_" + state.ToString().ToSnakeCase()));
        yield return new SimpleScenarioStep<DialogYesNoMediator>(StepCondition.ViewClosed);
    }
}
