// Stand-in for the game's news dialog: the latest news of the definitions, or the news of one event.
using UnityEngine;

public class DialogNewsMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitle;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
    }

    public void Init()
    {
        mTitle.text = Locale.Get("news");
    }

    /// <summary>The news of the event with this type id.</summary>
    public void Init(string eventTypeId)
    {
        mTitle.text = Locale.Get(eventTypeId);
    }
}
