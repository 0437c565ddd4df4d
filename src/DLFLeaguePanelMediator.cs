/// <summary>
/// GUI mediator that only reports its view type as a child component.
/// </summary>
public class DLFLeaguePanelMediator : GuiMediatorBase {
    public override ViewType ViewType { get { return ViewType.ChildComponent; } }
}
