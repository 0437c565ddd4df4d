/// <summary>
/// Runs a drag-based buy flow, except while TutorialModel.InTutorialOld is set, when each override
/// defers to BuyTool. Selecting a target starts a drag; clicking the target view pauses it, and
/// release resumes it and confirms.
/// </summary>
public class WebBuyTool : BuyTool
{
    public WebBuyTool(IServiceContainer container, IMapObjectDragger dragger)
        : base(container, dragger)
    {
    }

    protected override void SelectTarget()
    {
        base.SelectTarget();
        if (!TutorialModel.InTutorialOld)
        {
            _dragger.StartDrag(this._targetView, this._targetModel.Definition.ObstacleType.GetValueOrDefault(), false, false);
        }
    }

    public override void OnClick(MouseProxyEvent _event)
    {
        if (TutorialModel.InTutorialOld)
        {
            base.OnClick(_event);
            return;
        }
        if (object.ReferenceEquals(_event.TargetView, this._targetView))
        {
            _dragger.PauseDrag(true);
        }
    }

    public override void OnRelease(MouseProxyEvent _event)
    {
        if (TutorialModel.InTutorialOld)
        {
            base.OnRelease(_event);
            return;
        }

        // Id "-2" shows the main screen and cancels, then returns at the next check because "-2"
        // is not "-1".
        if (_event.Event != null && _event.Event.CurrentEventId == "-2")
        {
            GuiManager.I.Screen.ShowMainScreen();
            Cancel();
        }
        // Only a null event or id "-1" passes; a null event resumes the drag without confirming.
        if (_event.Event != null && _event.Event.CurrentEventId != "-1")
        {
            return;
        }
        if (this._targetView != null)
        {
            _dragger.PauseDrag(false);
            if (_event.Event != null)
            {
                Confirm();
            }
        }
    }

    public override bool Confirm()
    {
        if (TutorialModel.InTutorialOld)
        {
            return base.Confirm();
        }

        // At an invalid position nothing changes, yet true is still returned.
        if (_dragger.IsValidPosition)
        {
            _dragger.StopDrag();
            PlaceTarget();
            DeleteFakeObject();
            GuiManager.I.Screen.ShowMainScreen();
            BuyForRealBalance = false;
        }
        return true;
    }
}
