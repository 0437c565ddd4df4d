/*
 * Converts Unity colors to and from hex strings; To always writes #RRGGBBAA, which From reads back
 * with its alpha intact.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Parsing.Converters {
	class ColorConverter : Converter<Color, string>
	{
        public ColorConverter() {

        }

        public override string To(Color modelValue)
        {
            return ColorToHex(modelValue);
        }

        public override Color From(string serializedValue)
        {
            return HexToColor(serializedValue);
        }

        public static Color HexToColor(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return Color.clear;
            }

            // Replace strips every occurrence, not only a leading prefix.
            hex = hex.Replace("0x", string.Empty);//in case the string is formatted 0xFFFFFF
            hex = hex.Replace("#", string.Empty);//in case the string is formatted #FFFFFF
            byte a = 255;//assume fully visible unless specified in hex
            // Fewer than six digits cannot hold red, green and blue; a malformed digit pair
            // instead makes byte.Parse throw FormatException.
            if (hex.Length < 6)
            {
                throw new ArgumentException("Can't parse hex value:" + hex);
            }

            byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            // Only an exact eight-digit string sets alpha; seven or more than eight digits keep
            // 255 and ignore the extra. Example: FF800080 gives r 255, g 128, b 0, a 128.
            if (hex.Length == 8)
            {
                a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
            }
            return new Color32(r, g, b, a);
        }

		public static string ColorToHex(Color32 color) {
			string hex = string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.r, color.g, color.b, color.a);
			return hex;
		}
	}
}
