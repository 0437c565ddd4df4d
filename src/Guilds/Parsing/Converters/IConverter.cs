/*
 * Converts model values to and from serialized values and AJSValue instances, and names the
 * matching Haxe type for each model type. BasicTypesConverter is a composite that, for every call,
 * picks the first converter in its fixed list whose CanConvert accepts the type, so list order
 * decides which converter wins when several accept. Converter<,> serves one exact model type,
 * while GenericConverter<,> accepts any type assignable to its model type and receives the actual
 * runtime type so it can build that subtype. Lookups for From, FromAJS and HaxeTypeName use
 * ConvertMode.From, and only To uses ConvertMode.To.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DebugLogs;
using Guilds.Attributes;
using Guilds.Models;
using Newtonsoft.Json;
using UnityEngine;
using UWP;

namespace Guilds.Parsing.Converters
{
    internal class BasicTypesConverter : IConverter
    {
        #region Constructors

        public BasicTypesConverter() { }

        #endregion

        #region Methods

        /// <summary>
        /// Callers should check this first: To, From, FromAJS and HaxeTypeName use First, which
        /// throws InvalidOperationException when no converter matches.
        /// </summary>
        public Boolean CanConvert( System.Type modelType, ConvertMode mode ) { return _converters.Any( p => p.CanConvert( modelType, mode ) ); }

        public Object To( System.Type modelType, Object modelValue ) { return _converters.First( p => p.CanConvert( modelType, ConvertMode.To ) ).To( modelType, modelValue ); }

        public Object From( System.Type modelType, Object serializedValue )
        {
            try
            {
                // A failure here, including no matching converter, is logged with the target type
                // name, the value and its runtime type (NULL for null), then rethrown with throw;
                // so the original stack trace survives.
                return _converters.First( p => p.CanConvert( modelType, ConvertMode.From ) ).From( modelType, serializedValue );
            }
            catch ( Exception e )
            {
                D.LogError( "Models", string.Format( "Cant create type:{0}  from:{1} of type:{2}", modelType.Name, serializedValue, serializedValue == null ? "NULL" : serializedValue.GetType().Name ) );
                D.LogException( "Models", e );
                throw;
            }
        }

        public Object FromAJS( System.Type modelType, AJSValue value )
        {
            try
            {
                return _converters.First( p => p.CanConvert( modelType, ConvertMode.From ) ).FromAJS( modelType, value );
            }
            catch ( Exception e )
            {
                D.LogError( "Models", string.Format( "Cant create type:{0}  from ajs:{1}", modelType.Name, value ) );
                D.LogException( "Models", e );
                throw;
            }
        }

        /// <summary>
        /// Selects with ConvertMode.From, so an Id or SId subtype without the matching constructor
        /// is rejected by its Id converter here even though To accepts it.
        /// </summary>
        public String HaxeTypeName( System.Type modelType ) { return _converters.First( p => p.CanConvert( modelType, ConvertMode.From ) ).HaxeTypeName( modelType ); }

        #endregion

        #region Fields

        /// <summary>
        /// Order matters: SimpleCastConverter is asked first, so any type AJSValue.CanBeCastedTo
        /// accepts is handled by plain casting before the specific converters are consulted.
        /// </summary>
        private List<IConverter> _converters = new List<IConverter> {
                                                                        new SimpleCastConverter(),
                                                                        new ColorConverter(),
                                                                        new EnumConverter(),
                                                                        new UserIdConverter(),
                                                                        new SocialLinkIdConverter(),
                                                                        new IdConverter(),
                                                                        new SIdConverter()
                                                                    };

        #endregion
    }

    internal class ColorConverter : Converter<Color, String>
    {
        #region Methods

        public ColorConverter() { }

        public override string To( Color modelValue ) { return ColorToHex( modelValue ); }

        public override Color From( string serializedValue ) { return HexToColor( serializedValue ); }

        /// <summary>
        /// Accepts 6 or 8 hex digits after every "0x" and "#" is removed; null or empty gives
        /// Color.clear, fewer than 6 digits throws ArgumentException and non-hex digits make
        /// Byte.Parse throw FormatException. For "#FF8000", r is 255, g 128, b 0 and alpha stays
        /// 255; a length of 7 or more than 8 ignores the extra digits and keeps alpha 255.
        /// </summary>
        public static Color HexToColor( String hex )
        {
            if ( String.IsNullOrEmpty( hex ) )
            {
                return Color.clear;
            }
            hex = hex.Replace( "0x", String.Empty );
            hex = hex.Replace( "#", String.Empty );
            byte a = 255;

            if ( hex.Length < 6 )
            {
                throw new ArgumentException( "Can't parse hex value:" + hex );
            }

            byte r = Byte.Parse( hex.Substring( 0, 2 ), System.Globalization.NumberStyles.HexNumber );
            byte g = Byte.Parse( hex.Substring( 2, 2 ), System.Globalization.NumberStyles.HexNumber );
            byte b = Byte.Parse( hex.Substring( 4, 2 ), System.Globalization.NumberStyles.HexNumber );
            if ( hex.Length == 8 )
            {
                a = Byte.Parse( hex.Substring( 6, 2 ), System.Globalization.NumberStyles.HexNumber );
            }
            // Color32 converts implicitly to Color, scaling each byte into the 0 to 1 range.
            return new Color32( r, g, b, a );
        }
        public static string ColorToHex( Color32 color )
        {
            // Alpha is not written, so a color read back from this string always has alpha 255.
            string hex = String.Format( "#{0:X2}{1:X2}{2:X2}", color.r, color.g, color.b );
            return hex;
        }

        #endregion
    }

    internal abstract class Converter<TModelType, TSerializedType> : IConverter
    {
        #region API

        public abstract TSerializedType To( TModelType modelValue );

        public abstract TModelType From( TSerializedType serializedValue );

        #endregion


        #region Methods

        /// <summary>
        /// Casts the boxed value to the converter's types; a value of a different type throws
        /// InvalidCastException.
        /// </summary>
        object IConverter.To( System.Type modelType, object modelValue ) { return To( (TModelType)modelValue ); }

        object IConverter.From( System.Type modelType, object serializedValue ) { return From( (TSerializedType)serializedValue ); }

        /// <summary>
        /// Reads the AJSValue as the serialized type first, then reuses the typed From.
        /// </summary>
        object IConverter.FromAJS( System.Type modelType, AJSValue value ) { return From( value.As<TSerializedType>() ); }

        /// <summary>
        /// Exact type match only, so subclasses of TModelType are not accepted; GenericConverter is
        /// the variant that accepts them.
        /// </summary>
        public virtual Boolean CanConvert( System.Type modelType, ConvertMode mode ) { return typeof (TModelType) == modelType; }

        /// <summary>
        /// Reports the Haxe name of the serialized form, e.g. "String" for ColorConverter, not of
        /// the model type.
        /// </summary>
        public virtual string HaxeTypeName( System.Type modelType ) { return HaxeTypeNames.GetHaxeTypeName( typeof (TSerializedType) ); }

        #endregion
    }

    internal abstract class GenericConverter<TModelType, TSerializedType> : IConverter
    {
        #region API

        public abstract TSerializedType To( System.Type modelType, TModelType modelValue );

        public abstract TModelType From( System.Type modelType, TSerializedType serializedValue );

        #endregion


        #region Methods

        object IConverter.To( System.Type modelType, object modelValue ) { return To( modelType, (TModelType)modelValue ); }

        object IConverter.From( System.Type modelType, object serializedValue ) { return From( modelType, (TSerializedType)serializedValue ); }

        object IConverter.FromAJS( System.Type modelType, AJSValue value ) { return From( modelType, value.As<TSerializedType>() ); }

        /// <summary>
        /// Matches TModelType and every type assignable to it, e.g. any subclass of Id for
        /// IdConverter.
        /// </summary>
        public virtual Boolean CanConvert( System.Type modelType, ConvertMode mode ) { return typeof (TModelType).IsAssignableFrom( modelType ); }

        public virtual String HaxeTypeName( System.Type modelType ) { return HaxeTypeNames.GetHaxeTypeName( typeof (TSerializedType) ); }

        #endregion
    }

    internal static class HaxeTypeNames
    {
        #region Methods

        /// <summary>
        /// Unmapped types fall back to their CLR Name; int and long both map to "Int", float and
        /// double to "Float".
        /// </summary>
        public static string GetHaxeTypeName( System.Type type ) { return _haxeTypeMap.TryGetValue( type, out string result ) ? result : type.Name; }

        #endregion


        #region Fields

        private static Dictionary<System.Type, string> _haxeTypeMap = new Dictionary<System.Type, string>
                                                                          {
                                                                              {typeof (int), "Int"},
                                                                              {typeof (long), "Int"},
                                                                              {typeof (string), "String"},
                                                                              {typeof (bool), "Bool"},
                                                                              {typeof (float), "Float"},
                                                                              {typeof (double), "Float"},
                                                                              {typeof (AJSValue), "Dynamic"},
                                                                          };

        #endregion
    }

    internal class EnumConverter : IConverter
    {
        #region Methods

        public EnumConverter() {}

        public Boolean CanConvert( System.Type modelType, ConvertMode mode ) { return UWPWrapper.IsEnum( modelType ); }

        public Boolean IsIntBased( System.Type modelType ) { return UWPWrapper.HasAttribute<EnumIntAttribute>( modelType ); }

        /// <summary>
        /// Enums marked with EnumIntAttribute are written as their Int32 value, those marked with
        /// EnumToLowercaseAttribute as the snake-cased member name, and others as the plain member
        /// name from Enum.GetName.
        /// </summary>
        public object To( System.Type modelType, Object modelValue )
        {
            if ( IsIntBased( modelType ) )
            {
                return Convert.ToInt32( modelValue );
            }

            if ( UWPWrapper.HasAttribute<EnumToLowercaseAttribute>( modelType ) )
            {
                return Enum.GetName( modelType, modelValue ).ToSnakeCase();
            }

            return Enum.GetName( modelType, modelValue );
        }

        public object From( System.Type modelType, Object serializedValue )
        {
            // Numbers are accepted for any enum, not only int-based ones; a long outside the Int32
            // range makes Convert.ToInt32 throw OverflowException.
            if ( IsIntBased( modelType ) || serializedValue is int || serializedValue is long )
            {
                return Enum.ToObject( modelType, Convert.ToInt32( serializedValue ) );
            }

            // Any other input must be a string, or the cast throws InvalidCastException;
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that matches no
            // member.
            var str = (string)serializedValue;
            if ( UWPWrapper.HasAttribute<EnumToLowercaseAttribute>( modelType ) )
            {
                // Applies FromSnakeCase, the counterpart of the ToSnakeCase call that To uses for
                // these enums.
                str = str.FromSnakeCase();
            }

            return Enum.Parse( modelType, str );
        }

        public object FromAJS( System.Type modelType, AJSValue value )
        {
            // A numeric AJSValue is read as an int even for name-based enums, matching the numeric
            // branch of From.
            if ( IsIntBased( modelType ) || value.IsNumber )
            {
                return From( modelType, value.AsInt );
            }

            return From( modelType, value.AsString );
        }

        public string HaxeTypeName( System.Type modelType )
        {
            // Enums are named by their own CLR type name rather than through HaxeTypeNames.
            return modelType.Name;
        }

        #endregion
    }

    internal class IdConverter : GenericConverter<Id, Int32>
    {
        #region Methods

        public IdConverter() { }

        public override int To( System.Type modelType, Id modelValue ) { return modelValue.GetValue(); }

        /// <summary>
        /// Builds the requested runtime type, not Id itself, through its constructor taking one
        /// int.
        /// </summary>
        public override Id From( System.Type modelType, int serializedValue ) { return (Id)Activator.CreateInstance( modelType, serializedValue ); }

        /// <inheritdoc />
        public override bool CanConvert( System.Type modelType, ConvertMode mode )
        {
            // Reading needs a public constructor taking exactly one Int32 on the concrete type;
            // writing only needs GetValue, so To-mode checks pass without it.
            if ( !base.CanConvert( modelType, mode ) )
            {
                return false;
            }
            
            //you need to define consturctor which accepts int, if you are deserializing. We dont care for serializing.
            if ( mode == ConvertMode.From )
            {
                return modelType.GetConstructor( new[] { typeof( Int32 ) } ) != null;
            }

            return true;
        }

        #endregion
    }

    internal class SIdConverter : GenericConverter<SId, string>
    {
        #region Methods

        public SIdConverter() { }

        public override string To( System.Type modelType, SId modelValue ) { return modelValue.GetValue(); }

        /// <summary>
        /// Like IdConverter, but the runtime type is built from its single-string constructor.
        /// </summary>
        public override SId From( System.Type modelType, string serializedValue ) { return (SId)Activator.CreateInstance( modelType, serializedValue ); }

        /// <inheritdoc />
        public override bool CanConvert( System.Type modelType, ConvertMode mode )
        {
            if ( !base.CanConvert( modelType, mode ) )
            {
                return false;
            }

            //you need to define consturctor which accepts string, if you are deserializing. We dont care for serializing.
            if ( mode == ConvertMode.From )
            {
                return modelType.GetConstructor( new[] { typeof( String ) } ) != null;
            }

            return true; //missing constructor with string does not mean you cant write this type to string, but you cant read it.
        }

        #endregion
    }

    internal class SimpleCastConverter : IConverter
    {
        #region Methods

        public SimpleCastConverter() { }

        public Boolean CanConvert( System.Type modelType, ConvertMode mode ) { return AJSValue.CanBeCastedTo( modelType ); }

        public object To( System.Type modelType, Object modelValue ) { return modelValue; }

        public object From( System.Type modelType, Object serializedValue )
        {
            // Strings are parsed for int targets with int.Parse, which throws FormatException on
            // non-numeric text; every other pair goes through Convert.ChangeType.
            if ( modelType == typeof (int) && serializedValue is String )
            {
                return int.Parse( (String)serializedValue );
            }
            return Convert.ChangeType( serializedValue, modelType );
        }
        
        /// <inheritdoc />
        public object FromAJS( System.Type modelType, AJSValue value )
        {
            // An AJSValue target is returned as is, without conversion.
            if ( modelType == typeof (AJSValue) )
            {
                return value;
            }

            // Otherwise the value is first read with As(modelType) and then passed through From.
            return From( modelType, value.As( modelType ) );
        }

        public string HaxeTypeName( System.Type modelType )
        {
            return HaxeTypeNames.GetHaxeTypeName( modelType );
        }

        #endregion
    }

    internal class SocialLinkIdConverter : Converter<SocialLinkId, String>
    {
        #region Methods

        public SocialLinkIdConverter() { }

        /// <summary>
        /// Only the Id string is written; reading passes null as the second SocialLinkId
        /// constructor argument, so whatever that argument holds is not carried through
        /// serialization.
        /// </summary>
        public override string To( SocialLinkId modelValue ) { return modelValue.Id; }

        public override SocialLinkId From( string serializedValue ) { return new SocialLinkId( serializedValue, null ); }

        #endregion
    }

    internal class UserIdConverter : Converter<UserId, String>
    {
        #region Methods

        public UserIdConverter() { }

        /// <summary>
        /// Writes HybridId and reads by passing the string to the UserId constructor.
        /// </summary>
        public override String To( UserId modelValue ) { return modelValue.HybridId; }

        public override UserId From( string serializedValue ) { return new UserId( serializedValue ); }

        #endregion
    }
}
