// Archipelago definition interface (what the data center answers for an island).
public interface IArchipelagoDefinition : IDefinition
{
}
