/*
 * Untyped dictionary change callback that carries the member name, the event kind, the key and the
 * item.
 */
namespace Parsing
{
    public delegate void DictionaryChanged(string name, DictionaryEvent @event, object key, object item);
}
