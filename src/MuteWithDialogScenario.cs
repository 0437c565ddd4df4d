/*
 * Runs a yes/no confirmation before muting a chat user. It shows the dialog with the user's name,
 * calls the view model's Mute on confirm, and finishes when the dialog view closes.
 */
using System.Collections.Generic;

public class MuteWithDialogScenario : ScenarioBase<MuteWithDialogScenarioViewModel> {

	public MuteWithDialogScenario () {}

	public override IEnumerable<IScenarioStep> Scenario () {

		var dialogYesNo = Use<IGuiManager>().ShowDialog<DialogYesNoMediator>(null, null, DialogShowMethod.AddFront, null) ;
		dialogYesNo.OnConfirm += (act)=>{
			ViewModel.Mute();
		};

		dialogYesNo.InitYesNo(Locale.Instance.GetString("mute_member"), Locale.Instance.GetString("mute_confirm", ViewModel.UserName),"yes","no");
		yield return new SimpleScenarioStep<DialogYesNoMediator>(StepCondition.ViewClosed);
	}
}
