// DialogDragonTaskMediator: a dragon quest obstacle's task - its name, text and the dragons each slot asks for; its button opens the dragon selection that starts the task.
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogDragonTaskMediator), "DialogDragonTask")]
public class DialogDragonTaskMediator : View<ViewModelBase>
{
    [SerializeField] private UILabel mTitle;
    [SerializeField] private UILabel mText;
    [SerializeField] private UILabel mNeedsLabel;
    [SerializeField] private UIButton mStartButton;
    [SerializeField] private UIButton mCloseButton;

    private DragonQuestObstacleMapObjectModel mModel;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mStartButton.onClick, OnStartClick);
        Events.Map(mCloseButton.onClick, Close);
    }

    public void Init(DragonQuestObstacleMapObjectModel model)
    {
        mModel = model;
        // The cast throws if the obstacle's definition is not a DragonQuestObstacleDefinition.
        var definition = (DragonQuestObstacleDefinition)model.Definition;
        mTitle.text = definition.Name;
        mText.text = definition.Description;
        // One line per needed dragon. An empty NeedDragons leaves the label empty. ToArray
        // supplies the string array that this string.Join overload takes.
        mNeedsLabel.text = string.Join("\n", definition.NeedDragons.Select(need => need.Description).ToArray());
    }

    private void OnStartClick()
    {
        // The model is held in a local before Close, so the selection dialog still receives it
        // after this view has closed.
        DragonQuestObstacleMapObjectModel model = mModel;
        Close();
        GuiManager.I.ShowDialog<DialogObstacleCleanDragonSelectionMediator>().Init(model);
    }
}
