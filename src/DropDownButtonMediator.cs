/*
 * Shows a drop-down of buttons beside a target, with a background arrow pointing at it. The target
 * is either a parent widget or a world point. Setting ParentWidget or ArrowTarget runs the same
 * sequence. First the side is picked, then the background and label anchors are rewired for that
 * side. Redraw then refreshes the screen corners and builds the buttons once. Last, the dialog is
 * placed at the target and slid back inside the screen. Clicking any button writes its value to
 * SelectedValue and closes the view. SelectedValue starts out bound to the view model's
 * DefaultValue.
 */
using System;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DropDownButtonMediator), "DropDownButtonDialog")]
public class DropDownButtonMediator : DropDownDialogMediatorBase<DropDownButtonDialogViewModel>
{
    /// <summary>
    /// Distance below the top of the dialog bounds where the arrow meets the dialog when ArrowAlign
    /// is Top.
    /// </summary>
    private const int MinOffsetTop = 38;
    /// <summary>
    /// Distance above the bottom of the bounds for ArrowAlign.Bot. CreateButtons also uses it as
    /// the vertical gap between stacked button labels.
    /// </summary>
    private const int MinOffsetBottom = 28;
    [SerializeField] private Transform _dialog;
    [SerializeField] private UILabel _buttonLabel;
    [SerializeField] private UISprite _buttonBackground;
    [SerializeField] private GameObject _buttonObject;
    [SerializeField] private ColoredButton _button;
    /// <summary>
    /// Labels of the built buttons in top-to-bottom order, starting with _buttonLabel. A non-empty
    /// list tells CreateButtons that the buttons already exist.
    /// </summary>
    System.Collections.Generic.List<UIRect> _buttonsLabels = new System.Collections.Generic.List<UIRect>();
    private UIWidget _parentWidget;
    private Vector3 _arrowTarget;
    /// <summary>
    /// Index 0 is the world position of the screen's bottom-left corner and index 1 the top-right,
    /// as filled by Redraw.
    /// </summary>
    Vector3[] _screenCorners = new Vector3[2];
    /// <summary>
    /// DetermineSide replaces this with the view model's side or, for Auto, with Left or Right.
    /// SetAnchoresForSide and the placement methods throw for any other value.
    /// </summary>
    DropDownSide _side = DropDownSide.Auto;

    public DropDownValue SelectedValue { get; set; }

    public UIWidget ParentWidget
    {
        get { return _parentWidget; }
        set
        {
            _parentWidget = value;
            // The side must be set before Redraw. Redraw retargets BackgroundBottom's bottom
            // anchor to the last button label, and SetAnchoresForSide would otherwise point it
            // back at the first label.
            DetermineSide(value);
            Redraw();
            // Turns the widget's edge into the arrow target; does nothing while the widget is
            // null.
            PlaceDialogNextToParentWidget();
        }
    }
    
    public Vector3 ArrowTarget
    {
        get { return _arrowTarget; }
        set
        {
            _arrowTarget = value;
            DetermineSide(value);
            Redraw();
            // PlaceNextToPosition takes a Vector2, so the z of the target is dropped here.
            PlaceNextToPosition(value);
        }
    }

    private void DetermineSide(Vector3 targetPoint)
    {
        if (ViewModel.DropDownSide != DropDownSide.Auto)
        {
            _side = ViewModel.DropDownSide;
        }
        else
        {
            // For Auto, the dialog opens toward the other half of the screen. With stored corners
            // at x = -1 and x = 1, the midpoint is 0, so a target at x = 0.4 gives Left and one at
            // x = -0.4 gives Right.
            _side = targetPoint.x > (_screenCorners[0].x + _screenCorners[1].x) / 2 ? DropDownSide.Left : DropDownSide.Right;
        }
        SetAnchoresForSide();
    }

    private void DetermineSide(UIWidget widget)
    {
        if (ViewModel.DropDownSide != DropDownSide.Auto)
        {
            _side = ViewModel.DropDownSide;
        }
        else
        {
            // Same rule as the point overload, using the widget's world center.
            _side = widget.worldCenter.x > (_screenCorners[0].x + _screenCorners[1].x) / 2 ? DropDownSide.Left : DropDownSide.Right;
        }
        SetAnchoresForSide();
    }

    protected override void PrepareBindings()
    {
        // Until a button is clicked, SelectedValue is the view model's DefaultValue. A close
        // through the back button therefore reports that default.
        Bind(() => SelectedValue, vm => vm.DefaultValue);
    }

    /// <summary>
    /// Works in world space. dialogPosition is the offset from the dialog's pivot to the point on
    /// the dialog that the arrow must meet. The root is moved so that point lands on the target.
    /// The overflow past the screen edges is then measured and the root shifted by it, and the
    /// arrow follows only horizontally.
    /// </summary>
    internal void PlaceNextToPosition(Vector2 arrowTargetPosition)
    {
        Bounds dialogBounds = NGUIMath.CalculateRelativeWidgetBounds(_dialog);
        Vector2 arrowPosition;
        Vector2 dialogPosition;

        switch (_side)
        {
            case DropDownSide.Right:
                BackgroundArrow.flip = UIBasicSprite.Flip.Nothing;
                arrowPosition = arrowTargetPosition;
                switch (ViewModel.ArrowAlign)
                {
                    case ArrowAlign.Top:
                        // Top alignment: the point MinOffsetTop below the top edge of the local
                        // bounds, at their right edge. TransformPoint minus position turns it into
                        // a world-space offset from the pivot.
                        dialogPosition = _dialog.TransformPoint(new Vector3(dialogBounds.max.x, dialogBounds.max.y - MinOffsetTop)) - _dialog.position;
                        break;
                    case ArrowAlign.Middle:
                        dialogPosition = _dialog.TransformPoint(dialogBounds.center) - _dialog.position;
                        break;
                    case ArrowAlign.Bot:
                        // Bot alignment uses the left edge of the bounds, MinOffsetBottom above
                        // the bottom.
                        dialogPosition = _dialog.TransformPoint(new Vector3(dialogBounds.min.x, dialogBounds.min.y + MinOffsetBottom)) - _dialog.position;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("ArrowAlign", ViewModel.ArrowAlign, null);
                }
                break;
            case DropDownSide.Left:
                // On the Left side the arrow is mirrored.
                BackgroundArrow.flip = UIBasicSprite.Flip.Horizontally;
                // Offset from the arrow's pivot to the midpoint of its right edge (worldCorners[2]
                // is the top-right corner). Subtracting it makes that edge touch the target
                // instead of the pivot.
                var arrowOffset = new Vector2(BackgroundArrow.worldCorners[2].x, BackgroundArrow.worldCenter.y) - (Vector2)BackgroundArrow.transform.position;
                arrowPosition = arrowTargetPosition - arrowOffset;
                switch (ViewModel.ArrowAlign)
                {
                    case ArrowAlign.Top:
                        dialogPosition = _dialog.TransformPoint(new Vector3(dialogBounds.max.x, dialogBounds.max.y - MinOffsetTop)) - _dialog.position;
                        break;
                    case ArrowAlign.Middle:
                        dialogPosition = _dialog.TransformPoint(dialogBounds.center) - _dialog.position;
                        break;
                    case ArrowAlign.Bot:
                        dialogPosition = _dialog.TransformPoint(new Vector3(dialogBounds.min.x, dialogBounds.min.y + MinOffsetBottom)) - _dialog.position;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("ArrowAlign", ViewModel.ArrowAlign, null);
                }
                break;
            default:
                throw new ArgumentException("DropDownSide", _side.ToString());
        }
        
        // Root position that puts the chosen alignment point exactly on the target.
        Vector2 prevDialogPosition = arrowTargetPosition - dialogPosition;
        transform.position = prevDialogPosition;
        BackgroundArrow.transform.position = arrowPosition;
        // Anchors are refreshed after the move so the widget bounds measured next match the new
        // layout.
        ResetBackgroundAnchors();

        Vector2 inScreenOffset = CalculateInScreenOffset();
        // Example: if the dialog's left edge is at -1.2 and the screen's is at -1,
        // inScreenOffset.x is 0.2 and the dialog moves right by 0.2.
        transform.position = prevDialogPosition + inScreenOffset;

        // Re-anchors every stacked button label to the moved dialog.
        ResetButtonsAnchors();
        // The arrow takes only the horizontal shift, so it stays at the target's height while the
        // dialog body slides vertically. Its z becomes 0.
        BackgroundArrow.transform.position = new Vector3(arrowPosition.x + inScreenOffset.x, arrowPosition.y);
        ResetBackgroundAnchors();
    }

    /// <summary>
    /// Re-resolves and applies the anchors of both backgrounds, the arrow and the first button
    /// label. Needed after any move or after anchors are rewired.
    /// </summary>
    private void ResetBackgroundAnchors()
    {
        BackgroundTop.ResetAnchors();
        BackgroundTop.UpdateAnchors();
        BackgroundBottom.ResetAnchors();
        BackgroundBottom.UpdateAnchors();
        BackgroundArrow.ResetAnchors();
        BackgroundArrow.UpdateAnchors();
        _buttonLabel.ResetAnchors();
        _buttonLabel.UpdateAnchors();
    }

    private void ResetButtonsAnchors()
    {
        foreach (UIRect rect in _buttonsLabels)
        {
            rect.ResetAnchors();
            rect.UpdateAnchors();
        }
    }

    internal void Redraw()
    {
        var cam = GuiManager.Camera;
        // Recomputed on each Redraw, so the corners follow the current screen size and camera.
        _screenCorners[0] = cam.ScreenToWorldPoint(Vector3.zero);
        _screenCorners[1] = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

        // Builds the buttons on the first call only; later calls just return the last label.
        var anchorTransform = CreateButtons();

        // Stretches the bottom background down to the last button label so it covers the whole
        // stack.
        BackgroundBottom.bottomAnchor.target = anchorTransform;
        BackgroundBottom.ResetAnchors();
        BackgroundBottom.UpdateAnchors();
    }

    private void PlaceDialogNextToParentWidget()
    {
        if (ParentWidget == null) return;
        switch (_side)
        {
            case DropDownSide.Left:
                // Left: the arrow points at the widget's left edge (worldCorners[0], bottom-left)
                // at its vertical center. Right uses the right edge from corner 2.
                _arrowTarget = new Vector2(ParentWidget.worldCorners[0].x, ParentWidget.worldCenter.y);
                break;
            case DropDownSide.Right:
                _arrowTarget = new Vector2(ParentWidget.worldCorners[2].x, ParentWidget.worldCenter.y);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        PlaceNextToPosition(_arrowTarget);
    }

    /// <summary>
    /// The first value reuses the existing _buttonLabel and _button. Each further value clones
    /// _buttonObject as a child and puts its label's top MinOffsetBottom below the previous label.
    /// ViewModel.ButtonValues must be non-empty because index 0 is read unguarded. The view model
    /// rejects empty lists.
    /// </summary>
    Transform CreateButtons()
    {
        // This early return also means click handlers are mapped only on the first build.
        if (_buttonsLabels.Count > 0) return _buttonsLabels[_buttonsLabels.Count - 1].transform;
        UILabel prevButtonLabel = _buttonLabel;
        _buttonLabel.text = Use<ILocale>().GetString(ViewModel.ButtonValues[0].Locale);
        _button.CurrentColor = ViewModel.ButtonValues[0].ButtonColor;
        _buttonsLabels.Add(_buttonLabel);
        for (int i = 1; i < ViewModel.ButtonValues.Count; i++)
        {
            GameObject buttonGo = NGUITools.AddChild(gameObject, _buttonObject);
            UILabel buttonLabel = buttonGo.GetComponentInChildren<UILabel>();
            buttonLabel.topAnchor.target = prevButtonLabel.transform;
            buttonLabel.topAnchor.relative = 0;
            // Relative 0 anchors to the previous label's bottom edge, so labels stack downward 28
            // units apart.
            buttonLabel.topAnchor.absolute = -MinOffsetBottom;
            buttonLabel.ResetAnchors();
            buttonLabel.UpdateAnchors();
            buttonLabel.text = Use<ILocale>().GetString(ViewModel.ButtonValues[i].Locale);
            var coloredButton = buttonGo.GetComponentInChildren<ColoredButton>();
            coloredButton.CurrentColor = ViewModel.ButtonValues[i].ButtonColor;
            coloredButton.UpdateImmidiate();

            // Copied into a per-iteration local so each click handler keeps its own value.
            // Capturing i would give every handler the loop's final index.
            DropDownValue valueI = ViewModel.ButtonValues[i];
            Events.Map(coloredButton.onClick, () =>
            {
                SelectedValue = valueI;
                Close();
            });
            prevButtonLabel = buttonLabel;
            buttonLabel.ResetAnchors();
            buttonLabel.UpdateAnchors();
            _buttonsLabels.Add(buttonLabel);
        }
        Events.Map(_button.onClick, () =>
        {
            SelectedValue = ViewModel.ButtonValues[0];
            Close();
        });
        // Last label built, or _buttonLabel when there is only one value. Redraw anchors the
        // bottom background to it.
        return prevButtonLabel.transform;
    }

    /// <summary>
    /// Hangs both background halves off the arrow and places the first label beside it, with
    /// horizontal offsets that differ for the mirrored Left arrow. The arrow's own anchor is
    /// cleared so PlaceNextToPosition can move it freely. The label's vertical anchors are also
    /// cleared.
    /// </summary>
    private void SetAnchoresForSide()
    {
        switch (_side)
        {
            case DropDownSide.Left:
                BackgroundTop.leftAnchor.Set(BackgroundArrow.transform, 0, -3);
                BackgroundTop.rightAnchor.Set(BackgroundArrow.transform, 1, -11);
                BackgroundTop.bottomAnchor.Set(BackgroundArrow.transform, 1, 0);
                BackgroundTop.topAnchor.Set(_buttonLabel.transform, 1, 25);
                BackgroundBottom.leftAnchor.Set(BackgroundArrow.transform, 0, -3);
                BackgroundBottom.rightAnchor.Set(BackgroundArrow.transform, 1, -11);
                BackgroundBottom.bottomAnchor.Set(_buttonLabel.transform, 0, -25);
                BackgroundBottom.topAnchor.Set(BackgroundArrow.transform, 0, 0);
                BackgroundArrow.SetAnchor((Transform)null);
                _buttonLabel.leftAnchor.Set(BackgroundArrow.transform, 0, 20);
                _buttonLabel.rightAnchor.Set(BackgroundArrow.transform, 1, -33);
                _buttonLabel.bottomAnchor.target = null;
                _buttonLabel.topAnchor.target = null;
                break;
            case DropDownSide.Right:
                BackgroundTop.leftAnchor.Set(BackgroundArrow.transform, 0, 9);
                BackgroundTop.rightAnchor.Set(BackgroundArrow.transform, 1, 0);
                BackgroundTop.bottomAnchor.Set(BackgroundArrow.transform, 1, 0);
                BackgroundTop.topAnchor.Set(_buttonLabel.transform, 1, 25);
                BackgroundBottom.leftAnchor.Set(BackgroundArrow.transform, 0, 9);
                BackgroundBottom.rightAnchor.Set(BackgroundArrow.transform, 1, 0);
                BackgroundBottom.bottomAnchor.Set(_buttonLabel.transform, 0, -25);
                BackgroundBottom.topAnchor.Set(BackgroundArrow.transform, 0, 0);
                BackgroundArrow.SetAnchor((Transform)null);
                _buttonLabel.leftAnchor.Set(BackgroundArrow.transform, 0, 38);
                _buttonLabel.rightAnchor.Set(BackgroundArrow.transform, 1, -27);
                _buttonLabel.bottomAnchor.target = null;
                _buttonLabel.topAnchor.target = null;
                break;
            default:
                throw new ArgumentOutOfRangeException("side", _side, null);
        }
        ResetBackgroundAnchors();
    }

    /// <summary>
    /// Returns the shift that brings the dialog's absolute bounds back inside the stored screen
    /// corners. Each axis is corrected at its low edge first and only otherwise at its high edge. A
    /// dialog wider than the screen is therefore aligned to the left edge. Example: bounds max.y
    /// 1.3 with screen top 1 gives yOffset -0.3.
    /// </summary>
    Vector2 CalculateInScreenOffset()
    {
        Bounds dialogBounds = NGUIMath.CalculateAbsoluteWidgetBounds(_dialog);
        float xOffset = 0;
        float yOffset = 0;
        if (dialogBounds.min.x < _screenCorners[0].x)
        {
            xOffset = _screenCorners[0].x - dialogBounds.min.x;
        }
        else if (dialogBounds.max.x > _screenCorners[1].x)
        {
            xOffset = _screenCorners[1].x - dialogBounds.max.x;
        }

        if (dialogBounds.min.y < _screenCorners[0].y)
        {
            yOffset = _screenCorners[0].y - dialogBounds.min.y;
        }
        else if (dialogBounds.max.y > _screenCorners[1].y)
        {
            yOffset = _screenCorners[1].y - dialogBounds.max.y;
        }
        return new Vector2(xOffset, yOffset);
    }

}
