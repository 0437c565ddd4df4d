// Model parsing: the set of value converters the parser asks, first match wins.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Parsing.Converters
{
    internal class BasicTypesConverter : IConverter
    {
        /// <summary>
        /// List order is the priority: a type that several converters accept goes to the one listed
        /// first.
        /// </summary>
        private readonly List<IConverter> _converters = new List<IConverter>
        {
            new SimpleCastConverter(),
            new ColorConverter(),
            new EnumConverter(),
            new UserIdConverter(),
            new SocialLinkIdConverter(),
            new IdConverter(),
            new SIdConverter()
        };

        public bool CanConvert(Type modelType, ConvertMode mode)
        {
            // True if any converter accepts the type in that mode, which is exactly when First
            // succeeds for that mode.
            return _converters.Any(c => c.CanConvert(modelType, mode));
        }

        public object To(Type modelType, object modelValue)
        {
            return First(modelType, ConvertMode.To).To(modelType, modelValue);
        }

        public object From(Type modelType, object serializedValue)
        {
            return First(modelType, ConvertMode.From).From(modelType, serializedValue);
        }

        public object FromAJS(Type modelType, AJSValue value)
        {
            // FromAJS and HaxeTypeName both pick by From mode, so a converter that accepts only To
            // is never used for them.
            return First(modelType, ConvertMode.From).FromAJS(modelType, value);
        }

        public string HaxeTypeName(Type modelType)
        {
            return First(modelType, ConvertMode.From).HaxeTypeName(modelType);
        }

        private IConverter First(Type modelType, ConvertMode mode)
        {
            var converter = _converters.FirstOrDefault(c => c.CanConvert(modelType, mode));
            // Callers that skip CanConvert get InvalidOperationException naming the type.
            if (converter == null)
                throw new InvalidOperationException("No converter for " + modelType.Name);
            return converter;
        }
    }
}
