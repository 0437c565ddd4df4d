/*
 * Internal delegates pass a name with untyped values, while the public generic forms pass typed
 * values and no name.
 */
using System.Collections;
using System.Collections.Generic;

namespace Parsing
{
    internal delegate void ListChanged(string name, IList list);

    public delegate void ListChanged<T>(List<T> list);

    internal delegate void PropertyChanged(string name, object oldValue, object newValue);

    public delegate void PropertyChanged<T>(T oldValue, T newValue);
}
