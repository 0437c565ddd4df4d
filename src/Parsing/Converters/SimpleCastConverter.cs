/*
 * Passes values through unchanged when writing and converts them to the requested type when
 * reading, for types AJSValue reports as castable.
 */
using System;

namespace Parsing.Converters {
    class SimpleCastConverter : IConverter
    {
        public SimpleCastConverter()
        {
        }

        public bool CanConvert(Type modelType, ConvertMode mode)
        {
            return AJSValue.CanBeCastedTo(modelType);
        }

        public object To(Type modelType, object modelValue)
        {
            return modelValue;
        }

        public object From(Type modelType, object serializedValue)
        {
            // Numeric strings need int.Parse: "42" becomes 42, and non-numeric text throws
            // FormatException.
            if (modelType == typeof(int) && serializedValue is string) {
                return int.Parse((string)serializedValue);
            }

            return Convert.ChangeType(serializedValue, modelType);
        }

        public object FromAJS(Type modelType, AJSValue value)
        {
            // An AJSValue target takes the raw value unconverted.
            if (modelType == typeof(AJSValue))
            {
                return value;
            }
            return From(modelType, value.As(modelType));
        }

        /// <summary>
        /// Names come from the model type itself, since values are not transformed.
        /// </summary>
        public string HaxeTypeName(Type modelType)
        {
            return HaxeTypeNames.GetHaxeTypeName(modelType);
        }
    }
}
