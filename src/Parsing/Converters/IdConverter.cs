/*
 * Serializes Id-derived values to the int from GetValue and rebuilds them through the concrete
 * type's int constructor.
 */
namespace Parsing.Converters {
	using System;
	using Guilds.Models;

	class IdConverter : GenericConverter<Id, int>
    {
        public IdConverter()
        {

        }

        public override int To(Type modelType, Id modelValue)
        {
            return modelValue.GetValue();
        }

        public override Id From(Type modelType, int serializedValue)
        {
            return (Id) Activator.CreateInstance(modelType, serializedValue);
        }

        public override bool CanConvert(Type modelType, ConvertMode mode)
        {
            if (!base.CanConvert(modelType, mode))
            {
                return false;
            }
            // Reading needs a public constructor taking an int for Activator.CreateInstance in
            // From; writing only needs GetValue, so any Id subtype passes.
            if (mode == ConvertMode.From)
            {
                return modelType.GetConstructor(new[] {typeof(int)}) != null;
            }
            return true;
        }
    }
}
