/// <summary>
/// Lists four device identifier kinds, with ordinals 0 through 3.
/// </summary>
public enum IdentifierType
{
	Odin,
	OUDID,
	AdvertisingId,
	Mac,
}
