/*
 * Serializes SId-derived values to the string from GetValue and rebuilds them by reflection
 * through the concrete type's string constructor.
 */
namespace Parsing.Converters {
	using System;
	using Guilds.Models;

    class SIdConverter : GenericConverter<SId, string>
    {
        public SIdConverter()
        {

        }

        public override string To(Type modelType, SId modelValue)
        {
            return modelValue.GetValue();
        }

        public override SId From(Type modelType, string serializedValue)
        {
            return (SId)Activator.CreateInstance(modelType, serializedValue);
        }

        public override bool CanConvert(Type modelType, ConvertMode mode)
        {
            if (!base.CanConvert(modelType, mode))
            {
                return false;
            }
            // From creates instances with Activator.CreateInstance, so reading is offered only to
            // types with a public single-string constructor; writing accepts any SId subtype.
            if (mode == ConvertMode.From)
            {
                return modelType.GetConstructor(new[] { typeof(string) }) != null;
            }
            return true;
        }
    }
}
