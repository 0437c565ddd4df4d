/*
 * ActiveModel base that also requires subclasses to implement Clear.
 */
namespace Parsing
{
    public abstract class DataCenterModel : ActiveModel, IDataCenterModel, IClearable
    {
        public DataCenterModel(IServiceContainer container)
            : base(container)
        {
        }

        public abstract void Clear();
    }
}
