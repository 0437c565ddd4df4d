/*
 * Runs a drop-down button dialog as a scenario. Initialize stores the acceptor and id and, when
 * the view model has buttons, creates the dialog mediator and aims it at a widget or a world
 * point. Scenario shows the dialog, waits for it to close and passes SelectedValue to the
 * acceptor. Without buttons, DropDown stays null and Scenario ends at once.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DropDownButtonScenario<T> : ScenarioBase<T> where T : DropDownButtonScenarioViewModel
{
    protected DropDownButtonMediator DropDown;
    protected int Id;

    protected DropDownButtonScenario()
    {
    }

    protected IDropDownButtonScenarioAcceptor BaseMediator { get; set; }

    public void Initialize(UIWidget parentWidget, IDropDownButtonScenarioAcceptor baseMediator, int id)
    {
        BaseMediator = baseMediator;
        Id = id;
        // With no button values, no mediator is created and Scenario yields nothing.
        if (!ViewModel.IsAbleToShow) return;
        CreateDropDownMediator();
        // Unity's bool test on DropDown is false for null and for a destroyed object, so a failed
        // TryCreateView skips the placement.
        if (DropDown) DropDown.ParentWidget = parentWidget;
    }

    public void Initialize(Vector3 arrowTargetWorldPoint, IDropDownButtonScenarioAcceptor baseMediator, int id)
    {
        BaseMediator = baseMediator;
        Id = id;
        if (!ViewModel.IsAbleToShow) return;
        CreateDropDownMediator();
        if (DropDown)DropDown.ArrowTarget = arrowTargetWorldPoint;
    }

    public override IEnumerable<IScenarioStep> Scenario()
    {
        if (!DropDown) yield break;
        DropDown.gameObject.SetActive(true);
        yield return new SimpleScenarioStep<DropDownButtonMediator>(StepCondition.ViewClosed);
        // Close clears DropDown. A scenario closed from outside therefore reports nothing to the
        // acceptor.
        if (!DropDown) yield break;
        if (BaseMediator != null) BaseMediator.AcceptDropDownResult(DropDown.SelectedValue);
    }

    void CreateDropDownMediator()
    {
        DropDownButtonDialogViewModel buttonDialogViewModel = ViewModel.CreateDropDownViewModel();
        // The source id passed to the drop-down manager is the one given to Initialize.
        DropDown = Use<IGuiDropDownManager>().TryCreateView<DropDownButtonMediator>(viewModel: buttonDialogViewModel, sourceId: Id);
    }

    public override void Close()
    {
        // The field is cleared before the view closes, so Scenario's next check sees null. A
        // second Close then falls through to base.Close.
        if (DropDown != null)
        {
            var dropDown = DropDown;
            DropDown = null;
            dropDown.Close();
        }
        else
        {
            base.Close();
        }
    }

    public enum ArrowTargetingType
    {
        ParentWidget,
        WorldPoint,
    }
}
