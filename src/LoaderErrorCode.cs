/// <summary>
/// Loader error codes, with NONE first so that the zero default means no error.
/// </summary>
public enum LoaderErrorCode
{
	NONE,
	UNSPECIFIED,
	TIMEOUT,
	CRC_MISMATCH,
	INVALID_BUNDLE,
	NULL_BUNDLE,
}
