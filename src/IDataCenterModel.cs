// Stand-in for the game's model interfaces: marks a model the data center holds.
public interface IDataCenterModel
{
}
