/*
 * Extension predicates that test values for ranges, membership, emptiness, parsability and regex
 * matches. Several patterns and comparison texts come from LookupText, which passes an integer id
 * to ResourceLookup.Sla8iaY2ch, so the tested text depends on that resource and not on literals
 * here. Null handling differs by method: most pattern and parse checks return false on null, while
 * IsNullOrEmpty, IsNotMatchingPattern and IsNullOrDefaultText return true. The methods share no
 * state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using b3c5uQbiQqmUmk1YWwP;

namespace Extensions
{
    internal static class ValidationExtensions
    {
        /// <summary>
        /// 数值范围
        /// </summary>
        public static bool IsBetween(this int value, int min, int max)
        {
            // Both bounds are inclusive, so 5.IsBetween(1, 5) is true; if min is greater than max,
            // no value passes.
            return value >= min && value <= max;
        }

        /// <summary>
        /// 时间范围
        /// </summary>
        public static bool IsDateBetween(this DateTime value, DateTime min, DateTime max)
        {
            return value >= min && value <= max;
        }
        /// <summary>
        /// 是否指定的值
        /// </summary>
        public static bool IsOneOf<T>(this T value, params T[] values)
        {
            // LINQ Contains uses default equality for T, and an empty values array always yields
            // false.
            return values.Contains(value);
        }
        public static bool IsAnyOf(this object value, params string[] inValues)
        {
            // A value that is not a string matches no listed value; a listed value must equal it.
            var thisValue = value as string;
            return inValues.Any(it => it == thisValue);
        }
        public static bool IsNullOrEmpty(this object value)
        {
            // DBNull.Value counts as empty alongside null; otherwise only an exact "" from
            // ToString is empty, so " " is not.
            if (value == null || value == DBNull.Value)
            {
                return true;
            }
            return value.ToString() == "";
        }
        public static bool IsEmptyNullableGuid(this Guid? value)
        {
            // Both a null nullable and Guid.Empty count as empty.
            return !value.HasValue || value == Guid.Empty;
        }
        public static bool IsEmptyGuid(this Guid value)
        {
            return value == Guid.Empty;
        }
        public static bool HasValue(this object value)
        {
            // Returns the inverse of IsNullOrEmpty for every input.
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            return value.ToString() != "";
        }
        public static bool HasItems(this IEnumerable<object> value)
        {
            // Count() enumerates the whole sequence; a null or empty sequence gives false.
            if (value == null || value.Count() == 0)
            {
                return false;
            }
            return true;
        }
        public static bool IsNullOrDefaultText(this object value)
        {
            if (value != null)
            {
                // A non-null value is compared by its ToString text against resource text 2222,
                // while null always counts as a match.
                return value.ToString() == LookupText(2222);
            }
            return true;
        }
        public static bool MatchesPatternSeven(this object value)
        {
            if (value == null)
            {
                return false;
            }
            // Shares pattern 14356 with IsNotMatchingPattern, which returns the opposite result
            // except on null, where both yield a "no match" reading.
            return Regex.IsMatch(value.ToString(), LookupText(14356));
        }
        public static bool IsNotMatchingPattern(this object value)
        {
            if (value == null)
            {
                return true;
            }
            return !Regex.IsMatch(value.ToString(), LookupText(14356));
        }
        public static bool IsNumber(this object value)
        {
            if (value == null)
            {
                return false;
            }
            double result = 0;
            // The parsed number is discarded; the single-argument TryParse uses the current
            // culture, so "3.5" parses and "abc" gives false.
            return double.TryParse(value.ToString(), out result);
        }

        public static bool IsGuid(this object value)
        {
            if (value == null)
            {
                return false;
            }
            Guid result = Guid.Empty;
            // Only the success flag is returned, and the parsed Guid is discarded.
            return Guid.TryParse(value.ToString(), out result);
        }
        public static bool IsDate(this object value)
        {
            if (value == null)
            {
                return false;
            }
            DateTime result = DateTime.MinValue;
            // Parsing uses current-culture date formats, so the same text can pass on one machine
            // and fail on another.
            return DateTime.TryParse(value.ToString(), out result);
        }

        public static bool MatchesPatternOne(this object value)
        {
            if (value == null)
            {
                return false;
            }
            // Regex.IsMatch succeeds on a match anywhere in the text unless the pattern anchors
            // itself.
            return Regex.IsMatch(value.ToString(), LookupText(14370));
        }

        public static bool MatchesPatternTwo(this object value)
        {
            if (value == null)
            {
                return false;
            }
            return Regex.IsMatch(value.ToString(), LookupText(14448));
        }

        public static bool MatchesPatternThree(this object value)
        {
            if (value == null)
            {
                return false;
            }
            return Regex.IsMatch(value.ToString(), LookupText(14468));
        }

        public static bool MatchesPatternFour(this object value)
        {
            if (value == null)
            {
                return false;
            }
            return Regex.IsMatch(value.ToString(), LookupText(14538));
        }
        public static bool MatchesPatternFive(this object value)
        {
            if (value == null)
            {
                return false;
            }
            return Regex.IsMatch(value.ToString(), LookupText(14614));
        }
        public static bool MatchesRegex(this object value, object pattern)
        {
            if (value == null)
            {
                return false;
            }
            // The pattern is cast to string, so a non-string pattern throws InvalidCastException,
            // and a new Regex is built on each call.
            return new Regex((string)pattern).IsMatch(value.ToString());
        }
        public static bool HasNameContaining(this Type type)
        {
            string text = type.Name;
            // All three resource texts must occur in type.Name, and the first one missing returns
            // false.
            if (!text.Contains(LookupText(2524)))
            {
                return false;
            }
            if (!text.Contains(LookupText(14710)))
            {
                return false;
            }
            return text.Contains(LookupText(14718));
        }
        public static bool StartsWithPrefixA(this object value)
        {
            // Null becomes "" before the cast, but a non-null value that is not a string throws at
            // the cast; StartsWith here uses a culture-sensitive comparison.
            return ((string)(value ?? "")).StartsWith(LookupText(14748));
        }
        public static bool MatchesPatternSix(this object value)
        {
            // Null is replaced by "", so MatchesRegex tests the empty string instead of taking its
            // null branch and returning false.
            return MatchesRegex(value ?? "", LookupText(14814));
        }

        public static bool StartsWithPrefixB(this object value)
        {
            return ((string)(value ?? "")).StartsWith(LookupText(14872));
        }

        internal static string LookupText(int id)
        {
            // Every resource-based pattern and text above is fetched through this single method by
            // its id.
            return ResourceLookup.Sla8iaY2ch(id);
        }
    }
}
