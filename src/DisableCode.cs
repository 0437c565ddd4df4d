// DisableCode: why a shop item cannot be bought now (No: it can).
public enum DisableCode
{
	No,
	Level,
	Count,
	Buildings,
	NotAvailable
}
