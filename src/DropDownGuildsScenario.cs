/*
 * Drop-down scenario for guild actions. After the dialog closes, a selected standard button goes
 * to the view model's UseStandartActions. When StandartActionRequired changes, the binding writes
 * it into ImplementStandartAction, which opens the guild info dialog or a yes/no invite
 * confirmation. If a yes/no dialog is then current, the scenario waits for it to close before
 * giving SelectedValue to the acceptor.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using UnityEngine;

internal class DropDownGuildsScenario : DropDownButtonScenario<DropDownGuildScenarioViewModel>
{
    private const string InviteTitle = "invite_to_guild_title";
    private const string InviteBody = "invite_to_guild_description";

    public DropDownGuildsScenario()
    {
    }

    /// <summary>
    /// Used as a trigger only: the getter always returns None, and each value written opens the
    /// matching dialog.
    /// </summary>
    DropDownGuildScenarioViewModel.StandartButton ImplementStandartAction
    {
        get { return DropDownGuildScenarioViewModel.StandartButton.None; }
        set
        {
            switch (value)
            {
                case DropDownGuildScenarioViewModel.StandartButton.ShowGuildInfo:
                    // Reuses an open DialogGuildsMediator if one exists, otherwise creates one,
                    // then fills and raises it.
                    var view = (DialogGuildsMediator)Use<IGuiManager>().Dialog.Find(typeof (DialogGuildsMediator))
                               ?? Use<IGuiManager>().CreateView<DialogGuildsMediator>();
                    ViewModel.InitDialogGuildsViewModel(view.ViewModel);
                    Use<IGuiManager>().BringForward(view.gameObject);
                    break;
                case DropDownGuildScenarioViewModel.StandartButton.InviteInGuild:
                    var dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
                    dialog.InitYesNo(Use<ILocale>().GetString(InviteTitle),
                                     string.Format(Use<ILocale>().GetString(InviteBody), ViewModel.UserName),
                                     "yes", "no");
                    // Confirming the dialog sends the invitation through the view model.
                    dialog.OnConfirm += ViewModel.InviteInGuild;
                    break;
            }
        }
    }

    protected override void PrepareBindings()
    {
        Bind(() => ImplementStandartAction, vm => vm.StandartActionRequired);
    }


    public override IEnumerable<IScenarioStep> Scenario()
    {
        if (!DropDown) yield break;
        DropDown.gameObject.SetActive(true);
        yield return new SimpleScenarioStep<DropDownButtonMediator>(StepCondition.ViewClosed);
        if (!DropDown) yield break;
        // Only values whose Type is StandartButton are standard actions, and their Id is cast back
        // to the flag. SelectedValue is null when there was no default and no click.
        if (DropDown.SelectedValue != null
            && DropDown.SelectedValue.Type == typeof (DropDownGuildScenarioViewModel.StandartButton))
        {
            ViewModel.UseStandartActions((DropDownGuildScenarioViewModel.StandartButton)DropDown.SelectedValue.Id);
        }
        // When the current dialog is a yes/no dialog, as after an invite selection, the step waits
        // for it before reporting.
        if (Use<IGuiManager>().Dialog.Current != null
            && Use<IGuiManager>().Dialog.Current.GetType() == typeof (DialogYesNoMediator))
        {
            yield return new SimpleScenarioStep<DialogYesNoMediator>(StepCondition.ViewClosed);
        }
        // Checked again because Close may have cleared DropDown during the waits.
        if (!DropDown) yield break;
        if (BaseMediator != null) BaseMediator.AcceptDropDownResult(DropDown.SelectedValue);
    }
}
