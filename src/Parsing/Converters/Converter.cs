using System;

namespace Parsing.Converters {

    /// <summary>
    /// A simple converter with a single serialized and model type
    /// </summary>
    /// <typeparam name="TModelType"> Type of the model </typeparam>
    /// <typeparam name="TSerializedType">Serialized Representation of the model</typeparam>
    abstract class Converter<TModelType, TSerializedType> : IConverter
    {
	    protected Converter() {
			
	    }

        /// <summary>
        /// Convert a value from C# to Haxe
        /// </summary>
        /// <param name="modelValue">C# value</param>
        /// <returns>Haxe representation of the value</returns>
        public abstract TSerializedType To(TModelType modelValue);

        /// <summary>
        /// Convert a value from Haxe to C#
        /// </summary>
        /// <param name="serializedValue">Haxe Value</param>
        /// <returns>C# representation of the value</returns>
        public abstract TModelType From(TSerializedType serializedValue);

        /// <summary>
        /// Only the exact model type matches. Subtypes are refused, unlike GenericConverter.
        /// </summary>
        public virtual bool CanConvert(System.Type modelType, ConvertMode mode)
        {
            return typeof(TModelType) == modelType;
        }

        /// <summary>
        /// A model value of the wrong type throws InvalidCastException. Null throws when TModelType
        /// is a value type.
        /// </summary>
        object IConverter.To(System.Type modelType, object modelValue)
        {
            return To((TModelType)modelValue);
        }

        object IConverter.From(System.Type modelType, object serializedValue)
        {
            return From((TSerializedType)serializedValue);
        }

        /// <summary>
        /// The script value is first read as the serialized type, then passed through the typed
        /// From.
        /// </summary>
        object IConverter.FromAJS(System.Type modelType, AJSValue value)
        {
            return From(value.As<TSerializedType>());
        }

        /// <summary>
        /// The reported name is the serialized type's, not the model's.
        /// </summary>
        public virtual string HaxeTypeName(System.Type modelType)
        {
            return HaxeTypeNames.GetHaxeTypeName(typeof(TSerializedType));
        }
    }

    /// <summary>
    /// The real model type is passed to To and From, so one converter can serve a whole family of
    /// subtypes.
    /// </summary>
    abstract class GenericConverter<TModelType, TSerializedType> : IConverter
    {
	    protected GenericConverter() {
		    
	    }
        /// <summary>
        /// Convert a value from C# to Haxe
        /// </summary>
        /// <param name="modelValue">C# value</param>
        /// <returns>Haxe representation of the value</returns>
        public abstract TSerializedType To(System.Type modelType, TModelType modelValue);

        /// <summary>
        /// Convert a value from Haxe to C#
        /// </summary>
        /// <param name="serializedValue">Haxe Value</param>
        /// <returns>C# representation of the value</returns>
        public abstract TModelType From(System.Type modelType, TSerializedType serializedValue);

        public virtual bool CanConvert(System.Type modelType, ConvertMode mode)
        {
            // Accepts TModelType and any type derived from it.
            return typeof(TModelType).IsAssignableFrom(modelType);
        }

        object IConverter.To(System.Type modelType, object modelValue)
        {
            return To(modelType, (TModelType)modelValue);
        }

        object IConverter.From(System.Type modelType, object serializedValue)
        {
            return From(modelType, (TSerializedType)serializedValue);
        }

        object IConverter.FromAJS(System.Type modelType, AJSValue value)
        {
            return From(modelType, value.As<TSerializedType>());
        }

        public virtual string HaxeTypeName(System.Type modelType)
        {
            return HaxeTypeNames.GetHaxeTypeName(typeof(TSerializedType));
        }
    }
}
