/// <summary>
/// Declares one check that maps a BaseDefinition to a DisableCode.
/// </summary>
public interface IMarketFilter
{
	DisableCode Filter(BaseDefinition definition);
}
