/*
 * Typed dictionary change callback with the event kind, key and item, but no member name.
 */
namespace Parsing
{
    public delegate void DictionaryChanged<TKey, TValue>(DictionaryEvent @event, TKey key, TValue item);
}
