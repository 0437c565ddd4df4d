/// <summary>
/// Transfer kinds: None as the zero default, Dragon or MapItem.
/// </summary>
public enum TransferType
{
	None,
	Dragon,
	MapItem,
}
