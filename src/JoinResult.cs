/// <summary>
/// Outcomes of a join attempt, with Success as 0 followed by the other outcomes in declaration
/// order.
/// </summary>
public enum JoinResult {
    Success,
    IsFull,
    AlreadyInGuild,
    CoolDown,
    NotReady,
    Request
}
