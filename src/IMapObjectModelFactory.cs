/// <summary>
/// Builds a map object model from its definition and a per-instance script hash.
/// </summary>
public interface IMapObjectModelFactory
{
	IMapObjectModel Create(MapObjectDefinition _definition, IJSValue _instanceHash);
}
