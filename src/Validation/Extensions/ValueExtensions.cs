/*
 * Provides extension predicates that check whether values are in range, empty, parseable, or
 * matching fixed text patterns. Most methods turn the value into text with ToString before testing
 * it, and most return false for null, while DoesNotMatchDatePattern returns true for null. Several
 * checks use strings fetched by id through LookupString. The date-range check combines the two
 * internal bound helpers at the end of the class.
 */
using Validation.Extensions;
using Collections.Store;
namespace Validation.Extensions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    internal static class ValueExtensions
    {
        /// <summary>
        /// Check if a value is between Min and Max 
        /// </summary>
        /// <param name="value">Args</param>
        /// <param name="min">value &gt;= min</param>
        /// <param name="max">value &lt;= max</param>
        /// <returns></returns>
        public static bool IsInRange(this int value, int min, int max)
        {
            // Both bounds are inclusive, so 5.IsInRange(1, 5) is true; when min is greater than
            // max, no value passes.
            return value >= min && value <= max;
        }
        /// <summary>
        /// value &gt;= start &amp;&amp; value &lt;= end
        /// </summary>
        /// <param name="value">Date to check</param>
        /// <param name="start">Lower bound</param>
        /// <param name="end">Upper bound</param>
        /// <returns></returns>
        public static bool IsInDateRange(this DateTime value, DateTime start, DateTime end)
        {
            // Inclusive at both ends through IsOnOrAfter and IsOnOrBefore; if start is later than
            // end, every date fails.
            return IsOnOrAfter(value, start) && IsOnOrBefore(value, end);
        }

        public static bool IsOneOf<T>(this T item, params T[] values)
        {
            // Uses the default equality comparer for T.
            return values.Contains(item);
        }
        public static bool IsAnyOf(this object value, params string[] inValues)
        {
            // A value that is not a string gives a null thisValue, which no listed string matches.
            string thisValue = value as string;
            return inValues.Any(it => it == thisValue);
        }

        public static bool IsNullOrEmpty(this object value)
        {
            // DBNull.Value is treated the same as null, so database nulls count as empty.
            if (value == null || value == DBNull.Value)
            {
                return true;
            }
            return value.ToString() == "";
        }

        public static bool IsNullOrEmptyGuid(this Guid? value)
        {
            if (!value.HasValue)
            {
                return true;
            }
            return value == Guid.Empty;
        }

        public static bool IsEmptyGuid(this Guid value)
        {
            return value == Guid.Empty;
        }

        public static bool HasValue(this object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            // The exact opposite of IsNullOrEmpty for every input.
            return value.ToString() != "";
        }

        public static bool HasItems(this IEnumerable<object> items)
        {
            // Count() walks the whole sequence when it is not a collection, so a lazy query runs
            // in full here.
            if (items == null || items.Count() == 0)
            {
                return false;
            }
            return true;
        }

        public static bool IsNullOrPlaceholder(this object value)
        {
            // A boxed Guid.Empty also matches, because its default ToString yields this text.
            return value == null || value.ToString() == "00000000-0000-0000-0000-000000000000";
        }

        public static bool MatchesDatePattern(this object value)
        {
            if (value == null)
            {
                return false;
            }
            // The year must be 1900 to 2999, the month 01 to 12 and the day 01 to 31, so
            // "1999-12-31" matches and "1899-01-01" fails.
            return Regex.IsMatch(value.ToString(), "^(19[0-9]{2}|2[0-9]{3})-(0[1-9]|1[012])-([123]0|[012][1-9]|31)$");
        }

        public static bool DoesNotMatchDatePattern(this object value)
        {
            if (value == null)
            {
                // Mirror of MatchesDatePattern except null returns true here.
                return true;
            }
            return !Regex.IsMatch(value.ToString(), "^(19[0-9]{2}|2[0-9]{3})-(0[1-9]|1[012])-([123]0|[012][1-9]|31)$");
        }

        public static bool IsNumeric(this object value)
        {
            if (value == null)
            {
                return false;
            }
            double number = 0.0;
            // Parses with the current culture, so "1e3" counts as numeric here even though
            // MatchesDecimalPattern rejects it.
            return double.TryParse(value.ToString(), out number);
        }

        public static bool IsGuid(this object value)
        {
            if (value == null)
            {
                return false;
            }
            Guid guid = Guid.Empty;
            return Guid.TryParse(value.ToString(), out guid);
        }

        public static bool IsDateTime(this object value)
        {
            if (value == null)
            {
                return false;
            }
            DateTime dateTime = DateTime.MinValue;
            // The parse follows the current culture, so the same text can pass on one machine and
            // fail on another.
            return DateTime.TryParse(value.ToString(), out dateTime);
        }

        public static bool MatchesDateTimePattern(this object value)
        {
            if (value == null)
            {
                return false;
            }
            // Requires a space and an hour:minute part after the date, as in "2020-01-15 09:30";
            // text with seconds appended does not match.
            return Regex.IsMatch(value.ToString(), "^(19[0-9]{2}|2[0-9]{3})-(0[1-9]|1[012])-([123]0|[012][1-9]|31) [0-5][0-9]:[0-5][0-9]?$");
        }

        public static bool MatchesDecimalPattern(this object value)
        {
            if (value == null)
            {
                return false;
            }
            // Accepts an optional sign and an optional fraction, so "+1.5", ".5" and "-3" match,
            // while "1." fails.
            return Regex.IsMatch(value.ToString(), "^[+-]?(\\.\\d+|\\d+(\\.\\d+)?)$");
        }

        public static bool MatchesPatternThree(this object value)
        {
            if (value == null)
            {
                return false;
            }
            // Allows 6 to 30 characters drawn from letters, digits and the symbols - _ . @.
            return Regex.IsMatch(value.ToString(), "^[-_a-zA-Z0-9\\.@]{6,30}$");
        }

        public static bool MatchesPatternFour(this object value)
        {
            if (value == null)
            {
                return false;
            }
            // Allows 4 to 28 characters drawn from letters, digits and the symbols - _ . +.
            return Regex.IsMatch(value.ToString(), "^[-_a-zA-Z0-9\\.+]{4,28}$");
        }

        public static bool MatchesEmailPattern(this object value)
        {
            if (value == null)
            {
                return false;
            }
            return Regex.IsMatch(value.ToString(), "^[a-z0-9]{1}[-_a-z0-9\\.]+@[-_a-z0-9\\.]+\\.[a-z]{2,5}$");
        }

        public static bool MatchesRegex(this object value, object pattern)
        {
            if (value == null)
            {
                return false;
            }
            // pattern must be a string, or the cast throws; a new Regex is built on every call.
            return new Regex((string)pattern).IsMatch(value.ToString());
        }

        public static bool TypeNameMatches(this Type type)
        {
            string text = type.Name;
            // All three Contains checks must succeed; "List`1" is how a List<T> type name appears,
            // as in typeof(List<int>).Name.
            if (!text.Contains(LookupString(2524)))
            {
                return false;
            }
            if (!text.Contains(LookupString(14710)))
            {
                return false;
            }
            return text.Contains("List`1");
        }

        public static bool StartsWithPrefix(this object value)
        {
            // value must be null or a string, because any other type makes the cast throw
            // InvalidCastException.
            return ((string)(value ?? "")).StartsWith(LookupString(14748));
        }

        public static bool MatchesRegexOrNull(this object value)
        {
            // Null is replaced by empty text, so it is tested against the looked-up pattern
            // instead of returning false.
            return MatchesRegex(value ?? "", LookupString(14814));
        }

        public static bool HasLeadingText(this object value)
        {
            return ((string)(value ?? "")).StartsWith(LookupString(14872));
        }

        internal static bool IsOnOrAfter(DateTime value, DateTime bound)
        {
            return value >= bound;
        }

        internal static bool IsOnOrBefore(DateTime value, DateTime bound)
        {
            return value <= bound;
        }

        private static string LookupString(int id)
        {
            // Every looked-up string in this class comes through this one call.
            return global::b3c5uQbiQqmUmk1YWwP.ResourceLookup.Sla8iaY2ch(id);
        }
    }
}
