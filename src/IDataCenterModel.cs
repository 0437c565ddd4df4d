// Model interfaces: marks a model the data center holds (its properties can be parsed and bound).
public interface IDataCenterModel : Parsing.INotifyingEntity
{
}
