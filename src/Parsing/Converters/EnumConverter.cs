/*
 * Maps enums to integers when marked EnumIntAttribute, otherwise to member names, snake-cased when
 * ModelParser requests it; reading accepts numbers or names in either spelling.
 */
using System;
using System.Linq;
using UWP;
using Parsing.Attributes;

namespace Parsing.Converters {
	internal class EnumConverter : IConverter
	{
        public EnumConverter() {

        }

        public bool CanConvert(Type modelType, ConvertMode mode)
        {
            return UWPWrapper.IsEnum(modelType);
        }

        public static bool IsIntBased(Type modelType)
        {
            return UWPWrapper.HasAttribute<EnumIntAttribute>(modelType);
        }

        public object To(Type modelType, object modelValue)
        {
            if (IsIntBased(modelType))
            {
                return Convert.ToInt32(modelValue);
            }

            // Enum.GetName yields null for a value matching no member, in both branches below.
            if (ModelParser.ShouldSnakeCaseValue(modelType))
            {
                return ModelParser.ToSnakeCase(Enum.GetName(modelType, modelValue));
            }

            return Enum.GetName(modelType, modelValue);
        }

        public object From(Type modelType, object serializedValue)
        {
            // Numbers are accepted for any enum; Enum.ToObject does not check definition, so 7
            // yields a value even with no member 7.
            if (IsIntBased(modelType) || serializedValue is int || serializedValue is long)
            {
                return Enum.ToObject(modelType, Convert.ToInt32(serializedValue));
            }

            string name = (string)serializedValue;

            // Exact names win; others are treated as snake case, and Enum.Parse throws
            // ArgumentException if still unmatched.
            if (!Enum.GetNames(modelType).Contains(name)) {
                name = ModelParser.FromSnakeCase(name);
            }

            return Enum.Parse(modelType, name);
        }

        public object FromAJS(Type modelType, AJSValue value)
        {
            // Sends an int or string into From so both paths share its rules.
            if (IsIntBased(modelType) || value.IsNumber)
            {
                return From(modelType, value.AsInt);
            }
            return From(modelType, value.AsString);
        }

        public string HaxeTypeName(Type modelType)
        {
            return modelType.Name;
        }
    }
}
