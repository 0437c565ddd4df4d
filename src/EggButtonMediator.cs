// EggButtonMediator: a nursery egg button showing the hatch time left, reporting its clicks.
using System;
using UnityEngine;

public class EggButtonMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIButton mButton;
    [SerializeField] private GameObject mBackground;
    [SerializeField] private UILabel mTimeLabel;

    public event Action<EggButtonMediator> OnClick;

    public override ViewType ViewType
    {
        get { return ViewType.ChildComponent; }
    }

    public DragonObjectModel Dragon { get; private set; }

    public GameObject Background
    {
        get { return mBackground; }
    }

    /// <summary>True once the incubation time has run out.</summary>
    public bool Completed
    {
        // Reads Dragon without a null check, so it needs Init to have run first.
        get { return Dragon.TimeToNextState <= TimeSpan.Zero; }
    }

    public void Init(DragonObjectModel dragon)
    {
        Dragon = dragon;
        // Every call adds another delegate to the button.
        EventDelegate.Add(mButton.onClick, () =>
        {
            if (OnClick != null)
                OnClick(this);
        });
        UpdateTime();
    }

    public override void Update()
    {
        base.Update();
        // Refreshes the time every frame once a dragon is set.
        if (Dragon != null)
            UpdateTime();
    }

    private void UpdateTime()
    {
        // A finished egg shows no time; otherwise the remaining milliseconds go to
        // ToolHelper.StringifyTime with the dialog schema.
        mTimeLabel.text = Completed ? string.Empty : ToolHelper.StringifyTime(Dragon.TimeToNextState.TotalMilliseconds, ToolHelper.DIALOG_TIME_SCHEMA, 2);
    }
}
