/// <summary>
/// Three obstacle states: Idle (the default), BeingProcessed and AwaitingAwardClick.
/// </summary>
public enum ObstacleItemState
{
	Idle,
	BeingProcessed,
	AwaitingAwardClick,
}
