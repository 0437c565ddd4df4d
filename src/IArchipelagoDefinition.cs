// Stand-in for the game's archipelago definition interface (what the data center answers for an island).
public interface IArchipelagoDefinition : IDefinition
{
}
