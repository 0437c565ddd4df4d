/// <summary>
/// Six retry count kinds: three plain levels and three system cases.
/// </summary>
public enum ResourcesRetryCountType
{
	Low,
	Normal,
	High,
	SystemInit,
	SystemBatch,
	SystemVertica,
}
