/*
 * CanConvert tells whether a model type is handled in a given ConvertMode direction; To, From and
 * FromAJS convert values, and HaxeTypeName returns a name string.
 */
using System;

namespace Parsing.Converters
{
    internal enum ConvertMode
    {
        To,
        From
    }

    internal interface IConverter
    {
        bool CanConvert(Type modelType, ConvertMode mode);
        object To(Type modelType, object modelValue);
        object From(Type modelType, object serializedValue);
        object FromAJS(Type modelType, AJSValue value);

        string HaxeTypeName(Type modelType);
    }
}
