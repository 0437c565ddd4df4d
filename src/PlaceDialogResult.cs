/// <summary>
/// Results of a placement dialog: None, Confirm, Cancel or MoveToOtherArcipelago.
/// </summary>
public enum PlaceDialogResult {
    None,
    Confirm,
    Cancel,
    MoveToOtherArcipelago
} 
