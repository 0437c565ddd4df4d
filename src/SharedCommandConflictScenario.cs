/*
 * Runs the response to a shared command conflict, based on the ConflictVm error code. A critical
 * code asks for a game data reload and ends. NotExecuted shows a wait dialog that ends when the
 * user closes it or a SharedCommandExecutedEvent arrives. Any other code shows a localized title
 * and text until the dialog is closed.
 */
using System.Collections.Generic;
using Common.Models;
using CoreShared;
using Guilds.Models.Services;

public class SharedCommandConflictScenario : ScenarioBase<ConflictVm>
{
    public override IEnumerable<IScenarioStep> Scenario()
    {
        if (EnumsExtensions.IsCritical(ViewModel.ErrorCode))
        {
            Use<ISceneUpdater>().GameDataReload(EnumsExtensions.Text(ViewModel.ErrorCode), "need_restart_title", ServerError.SERVER_REQUEST_FAILED);
            // Stops the scenario here, so critical errors never open a dialog.
            yield break;
        }

        var dialog = Use<IGuiManager>().ShowDialog<DialogYesNoMediator>();
        if (ViewModel.ErrorCode == ErrorCode.NotExecuted)
        {
            dialog.InitOK(Use<ILocale>().Get("bad_internet"), Use<ILocale>().Get("wait_for_response", "OK"), "close", false);
            yield return new OrScenarioStep(new SimpleScenarioStep<DialogYesNoMediator>(StepCondition.ViewClosed),
                                            new CustomDispatcherEventStep<SharedCommandExecutedEvent>(Use<IEventDispatcher>(),
                                                                                                      ViewModel,
                                                                                                      Use<IScenarioService>()));
            // Needed because the executed event can finish the step while the dialog is still
            // open.
            dialog.Close();
        }
        else
        {
            dialog.InitOK(Use<ILocale>().Get(EnumsExtensions.Title(ViewModel.ErrorCode)), Use<ILocale>().Get(EnumsExtensions.Text(ViewModel.ErrorCode)), "close", false);
            yield return new OrScenarioStep(new SimpleScenarioStep<DialogYesNoMediator>(StepCondition.ViewClosed));
        }
    }
}
