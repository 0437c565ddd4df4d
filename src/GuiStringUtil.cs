/*
 * Turns integer counts into short display strings, picking "M" or "K" suffixes or comma grouping
 * according to a chosen threshold format.
 */
using System;

    public class GuiStringUtil
    {
        public enum ShortNumberFormat
        {
            Thousands,
            HundredThousands,
            DozensThousands,
            Millions
        }

        /// <summary>
        /// Checks run in order: millions always win, then only the format's own threshold applies;
        /// for example, 2,500,000 gives "2M", and 12,345 gives "12K" under DozensThousands but
        /// "12,345" under the default.
        /// </summary>
        public static string PrepareNumberValue(int _value, ShortNumberFormat _format = ShortNumberFormat.Millions)
        {
            // The "#,#" pattern prints no digit for zero, so zero returns early.
            if (_value == 0)
            {
                return "0";
            }
            if (_value >= 1000000)
            {
                return Math.Floor(_value / 1000000.0).ToString() + "M";
            }
            if (_format == ShortNumberFormat.DozensThousands && _value >= 10000)
            {
                return Math.Floor(_value / 1000.0).ToString() + "K";
            }
            if (_format == ShortNumberFormat.HundredThousands && _value >= 100000)
            {
                return Math.Floor(_value / 1000.0).ToString() + "K";
            }
            if (_format == ShortNumberFormat.Thousands && _value >= 1000)
            {
                return Math.Floor(_value / 1000.0).ToString() + "K";
            }
            // Values below the chosen threshold fall through here, such as 99,999 under
            // HundredThousands giving "99,999".
            return _value.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
