/*
 * Memory profile levels None 0, Short 1 and Full 2; the default is None.
 */
namespace Garsatia.Core.Config
{
    public enum MemoryProfileType
    {
        None = 0,
        Short = 1,
        Full = 2
    }
}
