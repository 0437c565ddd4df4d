/*
 * Maps a language name and a count to the index of the plural form to use for that count. A static
 * constructor fills three dictionaries keyed by the same language names. One holds a rule function
 * per language, one holds how many forms the language has, and one holds a fixed form for
 * non-integer counts. The integer overload of CalcPluralForm runs the registered rule. The double
 * overload ignores the value and returns either the fixed decimal form or the last form index.
 * Unknown names return index 0 from both overloads instead of throwing, but a null name still
 * throws from the dictionary lookup.
 */
namespace Assets.Scripts.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Holds no instance state. Every lookup goes through the three public static dictionaries,
    /// which the static constructor fills once, before the class is first used.
    /// </summary>
    public static class PluralCalculator
    {
        /// <summary>
        /// A rule that turns an integer count into a zero-based form index for one language.
        /// Callers are expected to use the index to pick from that language's list of translated
        /// forms, which has FormsCountByLanguage entries.
        /// </summary>
        public delegate int CalcPluralFormDelegate(int number);

        /// <summary>
        /// Key is the language name, value is the rule for that language. Keys use the default
        /// case-sensitive string comparer, so a lookup must match the spelling exactly, including
        /// the accented "Aymará". The field is public and not readonly, so other code can add
        /// languages or replace the whole dictionary after initialisation.
        /// </summary>
        public static Dictionary<string, CalcPluralFormDelegate> CalcFunctionsByLanguage;
        /// <summary>
        /// Number of plural forms per language, under the same keys as CalcFunctionsByLanguage. For
        /// every rule registered here, each returned index falls below the count stored for the
        /// same name. The double overload of CalcPluralForm relies on this count to find the last
        /// form.
        /// </summary>
        public static Dictionary<string, int> FormsCountByLanguage;
        /// <summary>
        /// Gives a fixed form index for languages whose non-integer counts take a specific form.
        /// Only two languages are listed. A language that is absent falls back to its last form in
        /// the double overload.
        /// </summary>
        public static Dictionary<string, int> FormsForDecimalDigitsByLanguage;

        /// <summary>
        /// Runs once, before the first access to any static member. Dictionary.Add throws on a
        /// duplicate key. A repeated language name here would therefore fail type initialisation,
        /// and every later use of the class would throw TypeInitializationException.
        /// </summary>
        static PluralCalculator()
        {
            // The dictionaries must be created before the Add calls below, because the field
            // initialisers do nothing else.
            CalcFunctionsByLanguage = new Dictionary<string, CalcPluralFormDelegate>();
            FormsCountByLanguage = new Dictionary<string, int>();
            FormsForDecimalDigitsByLanguage = new Dictionary<string, int>();
            
            #region calcFunctions init

            // Each rule below is a lambda over the integer count n, with no other input. A rule of
            // the form (n > 1) ? 0 : 1 gives index 1 for 0 and 1 and index 0 from 2 upward.
            // Because the test is a plain comparison, negative counts also get index 1.
            CalcFunctionsByLanguage.Add("Acholi", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Afrikaans", (n) =>
            {
                // In the (n != 1) ? 0 : 1 pattern, index 0 is the form for every count except
                // exactly 1. So 0, 2 and -1 all give 0, and only 1 gives 1. Here the first form in
                // the list is the general one, not the singular.
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Akan", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Amharic", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Aragonese", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Arabic", (n) =>
            {
                // Six forms, tested in order: 0→0, 1→1, 2→2, then the remainder mod 100. For 105
                // the remainder is 5, which lies in 3..10, so the result is 3. For 111 the
                // remainder is 11, giving 4. For 100 (remainder 0) and 102 (remainder 2), no
                // earlier test matches, so both give 5.
                return (n == 0) ? 0 : ((n == 1) ? 1 : ((n == 2) ? 2 : ((((n % 100) >= 3) && ((n % 100) <= 10)) ? 3 : (((n % 100) >= 11) ? 4 : 5))));
            });

            CalcFunctionsByLanguage.Add("Mapudungun", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Asturian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Aymará", (n) =>
            {
                // A single-form language. The rule ignores n and always returns 0, matching the
                // count of 1 registered below.
                return 0;
            });

            CalcFunctionsByLanguage.Add("Azerbaijani", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Belarusian", (n) =>
            {
                // Three forms from the last digit and the last two digits. 21 gives 0, since it
                // ends in 1 and not in 11. 22 gives 1, since it ends in 2 and its last two digits
                // are outside 10..19. For 11 and 12, the n % 100 checks push the result to 2, and
                // 25 also gives 2. In C# a negative n has a negative remainder, so -1 skips both
                // tests and gives 2.
                return ((((n % 10) == 1) && ((n % 100) != 11)) ? 0 : ((((n % 10) >= 2) && ((n % 10) <= 4) && (((n % 100) < 10) || ((n % 100) >= 20))) ? 1 : 2));
            });

            CalcFunctionsByLanguage.Add("Bulgarian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Bengali", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Tibetan", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Breton", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Bodo", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Bosnian", (n) =>
            {
                return ((((n % 10) == 1) && ((n % 100) != 11)) ? 0 : ((((n % 10) >= 2) && ((n % 10) <= 4) && (((n % 100) < 10) || ((n % 100) >= 20))) ? 1 : 2));
            });

            CalcFunctionsByLanguage.Add("Catalan", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Chiga", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Czech", (n) =>
            {
                // Unlike the modulo rules above, this compares n itself. 1 gives 0 and 2..4 give
                // 1, but 22 or 0 give 2, because no last-digit test is applied.
                return (n == 1) ? 0 : (((n >= 2) && (n <= 4)) ? 1 : 2);
            });

            CalcFunctionsByLanguage.Add("Kashubian", (n) =>
            {
                // Only the exact value 1 gets index 0. So 21 falls through: its last digit 1 is
                // below 2, giving 2. 22 gives 1 and 12 gives 2, the latter through the n % 100
                // check.
                return ((n == 1)) ? 0 : (((((n % 10) >= 2)) && ((((n % 10) <= 4)) && ((((n % 100) < 10)) || (((n % 100) >= 20))))) ? 1 : 2);
            });

            CalcFunctionsByLanguage.Add("Welsh", (n) =>
            {
                // Four forms. 1→0 and 2→1. 8 and 11 both give 3. Every other value, including 0, 3
                // and 100, gives 2.
                return (n == 1) ? 0 : ((n == 2) ? 1 : (((n != 8) && (n != 11)) ? 2 : 3));
            });

            CalcFunctionsByLanguage.Add("Danish", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("German", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Dogri", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Dzongkha", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Greek", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("English", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Esperanto", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Spanish", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Argentinean Spanish", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Estonian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Basque", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Persian", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Fulah", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Finnish", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Filipino", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Faroese", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("French", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Friulian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Frisian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Irish", (n) =>
            {
                // Five forms by range of n itself. 1→0, 2→1, 3..6→2, 7..10→3, and 11 or more →4.
                // Zero and negative counts pass the n < 7 test and give 2.
                return (n == 1) ? 0 : ((n == 2) ? 1 : ((n < 7) ? 2 : ((n < 11) ? 3 : 4)));
            });

            CalcFunctionsByLanguage.Add("Scottish Gaelic", (n) =>
            {
                // 1 and 11 give 0, and 2 and 12 give 1. Any other value from 3 to 19 gives 2, so
                // 13 gives 2. 20 and above, as well as 0 and negatives, give 3.
                return ((n == 1) || (n == 11)) ? 0 : (((n == 2) || (n == 12)) ? 1 : (((n > 2) && (n < 20)) ? 2 : 3));
            });

            CalcFunctionsByLanguage.Add("Galician", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Gujarati", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Gun", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Hausa", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Hebrew", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Hindi", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Chhattisgarhi", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Armenian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Croatian", (n) =>
            {
                return ((((n % 10) == 1) && ((n % 100) != 11)) ? 0 : ((((n % 10) >= 2) && ((n % 10) <= 4) && (((n % 100) < 10) || ((n % 100) >= 20))) ? 1 : 2));
            });

            CalcFunctionsByLanguage.Add("Hungarian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Interlingua", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Indonesian", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Icelandic", (n) =>
            {
                // Index 1 is for counts whose last digit is 1, except those whose last two digits
                // are 11. So 21 and 101 give 1, while 11, 111, 2 and 0 give 0.
                return (((n % 10) != 1) || ((n % 100) == 11)) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Italian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Japanese", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Lojban", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Javanese", (n) =>
            {
                // Reversed test. Only a count of exactly 0 gets index 1, and every other count,
                // including 1, gets 0.
                return (n != 0) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Georgian", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Kazakh", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Khmer", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Kannada", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Korean", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Kurdish", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Cornish", (n) =>
            {
                // Four forms keyed on exact values: 1→0, 2→1, 3→2, and everything else →3.
                return (n == 1) ? 0 : ((n == 2) ? 1 : ((n == 3) ? 2 : 3));
            });

            CalcFunctionsByLanguage.Add("Kyrgyz", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Letzeburgesch", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Lingala", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Lao", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Lithuanian", (n) =>
            {
                // Same shape as the three-form rule above, but without the upper bound of 4 on the
                // last digit. 25 gives 1 here, because its last digit is at least 2 and its last
                // two digits are at least 20. 15 gives 2 and 10 gives 2, the latter because its
                // last digit 0 is below 2.
                return ((((n % 10) == 1) && ((n % 100) != 11)) ? 0 : ((((n % 10) >= 2) && (((n % 100) < 10) || ((n % 100) >= 20))) ? 1 : 2));
            });

            CalcFunctionsByLanguage.Add("Latvian", (n) =>
            {
                // 21 gives 0 as a last-digit-1 case. Zero is the only value that reaches index 2.
                // Every other count, including 11 and 5, gives 1.
                return (((n % 10) == 1) && ((n % 100) != 11)) ? 0 : ((n != 0) ? 1 : 2);
            });

            CalcFunctionsByLanguage.Add("Maithili", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Mauritian Creole", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Malagasy", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Maori", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Macedonian", (n) =>
            {
                // Any count ending in 1 gives 0, including 11 and 111, because the n % 10 test has
                // no exception for 11. All other counts give 1.
                return ((n == 1) || ((n % 10) == 1)) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Malayalam", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Mongolian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Manipuri", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Mandinka", (n) =>
            {
                // Exact-value rule: 0→0, 1→1, anything else →2.
                return (n == 0) ? 0 : ((n == 1) ? 1 : 2);
            });

            CalcFunctionsByLanguage.Add("Marathi", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Malay", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Maltese", (n) =>
            {
                // 1 gives 0. 0, or last two digits in 2..10, gives 1, so 105 gives 1. Last two
                // digits in 11..19 give 2. Everything else gives 3: 20, 100, and 101, because 101
                // % 100 is 1, which fails the > 1 test.
                return (n == 1) ? 0 : (((n == 0) || (((n % 100) > 1) && ((n % 100) < 11))) ? 1 : (((((n % 100) > 10)) && (((n % 100) < 20))) ? 2 : 3));
            });

            CalcFunctionsByLanguage.Add("Burmese", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Nahuatl", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Neapolitan", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Norwegian Bokmal", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Nepali", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Dutch", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Northern Sami", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Norwegian Nynorsk", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Norwegian (old code)", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Northern Sotho", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Occitan", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Oriya", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Pashto", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Punjabi", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Papiamento", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Polish", (n) =>
            {
                return ((n == 1)) ? 0 : (((((n % 10) >= 2)) && ((((n % 10) <= 4)) && ((((n % 100) < 10)) || (((n % 100) >= 20))))) ? 1 : 2);
            });

            CalcFunctionsByLanguage.Add("Piemontese", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Portuguese", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Brazilian Portuguese", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Romansh", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Romanian", (n) =>
            {
                // 1 gives 0. 0, or last two digits in 1..19, gives 1, so 101 and 119 give 1. A
                // count whose last two digits are 0 or 20 and above gives 2, so 20 and 100 give 2.
                return (n == 1) ? 0 : (((n == 0) || (((n % 100) > 0) && ((n % 100) < 20))) ? 1 : 2);
            });

            CalcFunctionsByLanguage.Add("Russian", (n) =>
            {
                return ((((n % 10) == 1) && ((n % 100) != 11)) ? 0 : ((((n % 10) >= 2) && ((n % 10) <= 4) && (((n % 100) < 10) || ((n % 100) >= 20))) ? 1 : 2));
            });

            CalcFunctionsByLanguage.Add("Kinyarwanda", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Yakut", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Santali", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Scots", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Sindhi", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Sinhala", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Slovak", (n) =>
            {
                return (n == 1) ? 0 : (((n >= 2) && (n <= 4)) ? 1 : 2);
            });

            CalcFunctionsByLanguage.Add("Slovenian", (n) =>
            {
                // Only the last two digits matter, and index 0 is the catch-all. 1 and 101 give 1,
                // 2 gives 2, and 3 or 4 give 3. 0, 5 and 11 give 0.
                return ((n % 100) == 1) ? 1 : (((n % 100) == 2) ? 2 : ((((n % 100) == 3) || ((n % 100) == 4)) ? 3 : 0));
            });

            CalcFunctionsByLanguage.Add("Somali", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Songhay", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Albanian", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Serbian", (n) =>
            {
                // Same results as the Russian-style rule above, written with different grouping.
                // For example, 21→0, 23→1, 13→2.
                return (((n % 10) == 1) && ((n % 100) != 11)) ? 0 : (((((n % 10) >= 2) && (((n % 10) <= 4))) && ((((n % 100) < 10)) || (((n % 100) >= 20)))) ? 1 : 2);
            });

            CalcFunctionsByLanguage.Add("Sundanese", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Swahili", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Swedish", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Tamil", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Telugu", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Tajik", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Tigrinya", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Thai", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Turkmen", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Turkish", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Tatar", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Uyghur", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Ukrainian", (n) =>
            {
                return ((((n % 10) == 1) && ((n % 100) != 11)) ? 0 : ((((n % 10) >= 2) && ((n % 10) <= 4) && (((n % 100) < 10) || ((n % 100) >= 20))) ? 1 : 2));
            });

            CalcFunctionsByLanguage.Add("Urdu", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Uzbek", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Vietnamese", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Walloon", (n) =>
            {
                return (n > 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Wolof", (n) =>
            {
                return 0;
            });

            CalcFunctionsByLanguage.Add("Yoruba", (n) =>
            {
                return (n != 1) ? 0 : 1;
            });

            CalcFunctionsByLanguage.Add("Chinese1", (n) =>
            {
                // Two Chinese entries exist with different rule families. "Chinese1" always
                // returns 0, and its count is 1.
                return 0;
            });

            CalcFunctionsByLanguage.Add("Chinese2", (n) =>
            {
                // "Chinese2" uses the (n > 1) rule and has two forms. A caller must pass whichever
                // key its translation data was written for.
                return (n > 1) ? 0 : 1;
            });

            #endregion

            // Counts must stay in step with the rules above. If a count is lower than an index a
            // rule can return, a caller indexing its forms list with that result would go past the
            // end. The double overload also uses count - 1 as its result.
            FormsCountByLanguage.Add("Acholi", 2);
            FormsCountByLanguage.Add("Afrikaans", 2);
            FormsCountByLanguage.Add("Akan", 2);
            FormsCountByLanguage.Add("Amharic", 2);
            FormsCountByLanguage.Add("Aragonese", 2);
            FormsCountByLanguage.Add("Arabic", 6);
            FormsCountByLanguage.Add("Mapudungun", 2);
            FormsCountByLanguage.Add("Asturian", 2);
            // A count of 1 goes with the rules that always return 0. Through the double overload
            // it also yields 1 - 1 = 0.
            FormsCountByLanguage.Add("Aymará", 1);
            FormsCountByLanguage.Add("Azerbaijani", 2);
            FormsCountByLanguage.Add("Belarusian", 3);
            FormsCountByLanguage.Add("Bulgarian", 2);
            FormsCountByLanguage.Add("Bengali", 2);
            FormsCountByLanguage.Add("Tibetan", 1);
            FormsCountByLanguage.Add("Breton", 2);
            FormsCountByLanguage.Add("Bodo", 2);
            FormsCountByLanguage.Add("Bosnian", 3);
            FormsCountByLanguage.Add("Catalan", 2);
            FormsCountByLanguage.Add("Chiga", 1);
            FormsCountByLanguage.Add("Czech", 3);
            FormsCountByLanguage.Add("Kashubian", 3);
            FormsCountByLanguage.Add("Welsh", 4);
            FormsCountByLanguage.Add("Danish", 2);
            FormsCountByLanguage.Add("German", 2);
            FormsCountByLanguage.Add("Dogri", 2);
            FormsCountByLanguage.Add("Dzongkha", 1);
            FormsCountByLanguage.Add("Greek", 2);
            FormsCountByLanguage.Add("English", 2);
            FormsCountByLanguage.Add("Esperanto", 2);
            FormsCountByLanguage.Add("Spanish", 2);
            FormsCountByLanguage.Add("Argentinean Spanish", 2);
            FormsCountByLanguage.Add("Estonian", 2);
            FormsCountByLanguage.Add("Basque", 2);
            FormsCountByLanguage.Add("Persian", 1);
            FormsCountByLanguage.Add("Fulah", 2);
            FormsCountByLanguage.Add("Finnish", 2);
            FormsCountByLanguage.Add("Filipino", 2);
            FormsCountByLanguage.Add("Faroese", 2);
            FormsCountByLanguage.Add("French", 2);
            FormsCountByLanguage.Add("Friulian", 2);
            FormsCountByLanguage.Add("Frisian", 2);
            FormsCountByLanguage.Add("Irish", 5);
            FormsCountByLanguage.Add("Scottish Gaelic", 4);
            FormsCountByLanguage.Add("Galician", 2);
            FormsCountByLanguage.Add("Gujarati", 2);
            FormsCountByLanguage.Add("Gun", 2);
            FormsCountByLanguage.Add("Hausa", 2);
            FormsCountByLanguage.Add("Hebrew", 2);
            FormsCountByLanguage.Add("Hindi", 2);
            FormsCountByLanguage.Add("Chhattisgarhi", 2);
            FormsCountByLanguage.Add("Armenian", 2);
            FormsCountByLanguage.Add("Croatian", 3);
            FormsCountByLanguage.Add("Hungarian", 2);
            FormsCountByLanguage.Add("Interlingua", 2);
            FormsCountByLanguage.Add("Indonesian", 1);
            FormsCountByLanguage.Add("Icelandic", 2);
            FormsCountByLanguage.Add("Italian", 2);
            FormsCountByLanguage.Add("Japanese", 1);
            FormsCountByLanguage.Add("Lojban", 1);
            FormsCountByLanguage.Add("Javanese", 2);
            FormsCountByLanguage.Add("Georgian", 1);
            FormsCountByLanguage.Add("Kazakh", 1);
            FormsCountByLanguage.Add("Khmer", 1);
            FormsCountByLanguage.Add("Kannada", 2);
            FormsCountByLanguage.Add("Korean", 1);
            FormsCountByLanguage.Add("Kurdish", 2);
            FormsCountByLanguage.Add("Cornish", 4);
            FormsCountByLanguage.Add("Kyrgyz", 1);
            FormsCountByLanguage.Add("Letzeburgesch", 2);
            FormsCountByLanguage.Add("Lingala", 2);
            FormsCountByLanguage.Add("Lao", 1);
            FormsCountByLanguage.Add("Lithuanian", 3);
            FormsCountByLanguage.Add("Latvian", 3);
            FormsCountByLanguage.Add("Maithili", 2);
            FormsCountByLanguage.Add("Mauritian Creole", 2);
            FormsCountByLanguage.Add("Malagasy", 2);
            FormsCountByLanguage.Add("Maori", 2);
            FormsCountByLanguage.Add("Macedonian", 2);
            FormsCountByLanguage.Add("Malayalam", 2);
            FormsCountByLanguage.Add("Mongolian", 2);
            FormsCountByLanguage.Add("Manipuri", 2);
            FormsCountByLanguage.Add("Mandinka", 3);
            FormsCountByLanguage.Add("Marathi", 2);
            FormsCountByLanguage.Add("Malay", 1);
            FormsCountByLanguage.Add("Maltese", 4);
            FormsCountByLanguage.Add("Burmese", 1);
            FormsCountByLanguage.Add("Nahuatl", 2);
            FormsCountByLanguage.Add("Neapolitan", 2);
            FormsCountByLanguage.Add("Norwegian Bokmal", 2);
            FormsCountByLanguage.Add("Nepali", 2);
            FormsCountByLanguage.Add("Dutch", 2);
            FormsCountByLanguage.Add("Northern Sami", 2);
            FormsCountByLanguage.Add("Norwegian Nynorsk", 2);
            FormsCountByLanguage.Add("Norwegian (old code)", 2);
            FormsCountByLanguage.Add("Northern Sotho", 2);
            FormsCountByLanguage.Add("Occitan", 2);
            FormsCountByLanguage.Add("Oriya", 2);
            FormsCountByLanguage.Add("Pashto", 2);
            FormsCountByLanguage.Add("Punjabi", 2);
            FormsCountByLanguage.Add("Papiamento", 2);
            FormsCountByLanguage.Add("Polish", 3);
            FormsCountByLanguage.Add("Piemontese", 2);
            FormsCountByLanguage.Add("Portuguese", 2);
            FormsCountByLanguage.Add("Brazilian Portuguese", 2);
            FormsCountByLanguage.Add("Romansh", 2);
            FormsCountByLanguage.Add("Romanian", 3);
            FormsCountByLanguage.Add("Russian", 3);
            FormsCountByLanguage.Add("Kinyarwanda", 2);
            FormsCountByLanguage.Add("Yakut", 1);
            FormsCountByLanguage.Add("Santali", 2);
            FormsCountByLanguage.Add("Scots", 2);
            FormsCountByLanguage.Add("Sindhi", 2);
            FormsCountByLanguage.Add("Sinhala", 2);
            FormsCountByLanguage.Add("Slovak", 3);
            FormsCountByLanguage.Add("Slovenian", 4);
            FormsCountByLanguage.Add("Somali", 2);
            FormsCountByLanguage.Add("Songhay", 2);
            FormsCountByLanguage.Add("Albanian", 2);
            FormsCountByLanguage.Add("Serbian", 3);
            FormsCountByLanguage.Add("Sundanese", 1);
            FormsCountByLanguage.Add("Swahili", 2);
            FormsCountByLanguage.Add("Swedish", 2);
            FormsCountByLanguage.Add("Tamil", 2);
            FormsCountByLanguage.Add("Telugu", 2);
            FormsCountByLanguage.Add("Tajik", 2);
            FormsCountByLanguage.Add("Tigrinya", 2);
            FormsCountByLanguage.Add("Thai", 1);
            FormsCountByLanguage.Add("Turkmen", 2);
            FormsCountByLanguage.Add("Turkish", 2);
            FormsCountByLanguage.Add("Tatar", 1);
            FormsCountByLanguage.Add("Uyghur", 1);
            FormsCountByLanguage.Add("Ukrainian", 3);
            FormsCountByLanguage.Add("Urdu", 2);
            FormsCountByLanguage.Add("Uzbek", 2);
            FormsCountByLanguage.Add("Vietnamese", 1);
            FormsCountByLanguage.Add("Walloon", 2);
            FormsCountByLanguage.Add("Wolof", 1);
            FormsCountByLanguage.Add("Yoruba", 2);
            FormsCountByLanguage.Add("Chinese1", 1);
            FormsCountByLanguage.Add("Chinese2", 2);
            // These entries take priority over FormsCountByLanguage in the double overload.
            // Without them, Russian would get 3 - 1 = 2 and English 2 - 1 = 1; with them, both get
            // 1.
            FormsForDecimalDigitsByLanguage.Add("Russian", 1);
            FormsForDecimalDigitsByLanguage.Add("English", 1);
        }

        /// <summary>
        /// Integer entry point. The result is only as valid as the rule registered under lang.
        /// </summary>
        public static int CalcPluralForm(string lang, int number)
        {
            CalcPluralFormDelegate pluralFormDelegate;
            // TryGetValue avoids the KeyNotFoundException that the indexer would throw for an
            // unregistered name. A null lang still throws ArgumentNullException from the
            // dictionary.
            if (!CalcFunctionsByLanguage.TryGetValue(lang, out pluralFormDelegate))
            {
                // For an unknown language, index 0 is returned for every count. That matches the
                // first form in any forms list, but it ignores the number.
                return 0;
            }

            // For example, CalcPluralForm("Russian", 22) runs the Russian rule and returns 1,
            // while ("English", 22) returns 0.
            return pluralFormDelegate(number);
        }

        /// <summary>
        /// Non-integer entry point. The value of number is never read, so 1.5 and 2.75 give the
        /// same index for a given language.
        /// </summary>
        public static int CalcPluralForm(string lang, double number)
        {
            int formForDecimalDigits;
            // Checked first, so a fixed decimal form always wins over the last-form fallback for
            // the languages listed here.
            if (FormsForDecimalDigitsByLanguage.TryGetValue(lang, out formForDecimalDigits))
            {
                // For example, ("Russian", 1.5) returns 1.
                return formForDecimalDigits;
            }

            int countTotal;
            // Without a form count for this name, the last form index cannot be computed.
            if (!FormsCountByLanguage.TryGetValue(lang, out countTotal))
            {
                // The same fallback as the integer overload, so an unknown language gets index 0
                // here too.
                return 0;
            }
            
            // Picks the last form. For example, Polish with 3 forms returns 2 and French with 2
            // returns 1. A single-form language such as Japanese returns 0. A registered count of
            // 0 would give -1.
            return countTotal - 1;
        }
    }
}
