/*
 * Kinds of dictionary change, from Created (the zero default) through Nulled.
 */
namespace Parsing
{
    public enum DictionaryEvent
    {
        Created,
        Updated,
        ItemAdded,
        ItemRemoved,
        ItemUpdated,
        Cleared,
        Nulled
    }
}
