/// <summary>
/// Resource error handling mode, either Manual or Auto; Manual is the zero default.
/// </summary>
public enum ResourcesErrorHandlingType
{
	Manual,
	Auto,
}
