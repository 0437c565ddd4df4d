// Model parsing: marks a model whose property changes the parser reports.
namespace Parsing
{
    public interface INotifyingEntity
    {
    }
}
