/*
 * Provides extension predicates used as validation checks on single values. Most object-based
 * checks turn the value into text with ToString and then compare, parse or match that text against
 * a regular expression, so any type whose text form fits will pass. Null usually gives false,
 * while the null-oriented checks (IsNullOrDbNull, IsNullOrEmptyGuid, IsNullOrZero,
 * IsNotPatternMatch) return true for it. The marker checks at the end turn null into an empty
 * string first, so null gives false there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Storage;

namespace Validation2
{
    internal static class ValidationExtensions
    {
        /// <summary>
        /// Both ends are inclusive, so 5.IsBetween(1, 5) is true.
        /// </summary>
        public static bool IsBetween(this int value, int min, int max)
        {
            return value >= min && value <= max;
        }

        /// <summary>
        /// Both ends are inclusive; DateTime comparison looks only at ticks and ignores Kind.
        /// </summary>
        public static bool IsDateBetween(this DateTime value, DateTime start, DateTime end)
        {
            return value >= start && value <= end;
        }

        /// <summary>
        /// Uses default equality through Enumerable.Contains, so 3.IsIn(1, 2, 3) is true.
        /// </summary>
        public static bool IsIn<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        public static bool IsOneOf(this object value, params string[] inValues)
        {
            // A value that is not a string matches no listed value.
            string thisValue = value as string;
            // This is an equality test, so "abc".IsOneOf("b") is false.
            return inValues.Any(it => it == thisValue);
        }
        /// <summary>
        /// Empty text also counts, so an object whose ToString returns "" is treated like null.
        /// </summary>
        public static bool IsNullOrDbNull(this object value)
        {
            if (value == null || value == DBNull.Value)
                return true;
            return value.ToString() == "";
        }

        public static bool IsNullOrEmptyGuid(this Guid? value)
        {
            if (value is null)
                return true;
            return value == Guid.Empty;
        }
        public static bool IsEmptyGuid(this Guid value)
        {
            return value == Guid.Empty;
        }
        /// <summary>
        /// Gives the exact opposite of IsNullOrDbNull for every input.
        /// </summary>
        public static bool IsNotNullOrEmpty(this object value)
        {
            if (value == null || value == DBNull.Value)
                return false;
            return value.ToString() != "";
        }
        /// <summary>
        /// Count() walks the sequence once, and both null and an empty sequence give false.
        /// </summary>
        public static bool HasItems(this IEnumerable<object> value)
        {
            if (value == null || value.Count() == 0)
                return false;
            return true;
        }
        /// <summary>
        /// Compares text, so int 0 and the string "0" count, while the string "0.0" does not.
        /// </summary>
        public static bool IsNullOrZero(this object value)
        {
            return value == null || value.ToString() == "0";
        }
        /// <summary>
        /// Looks anywhere in the text for a dot followed by at least one digit, so "1.5" and "v.2"
        /// match and "12" does not.
        /// </summary>
        public static bool IsPatternMatch(this object value)
        {
            if (value is null)
                return false;
            return Regex.IsMatch(value.ToString(), @"\.\d+");
        }
        /// <summary>
        /// The complement of IsPatternMatch, with null counted as not matching.
        /// </summary>
        public static bool IsNotPatternMatch(this object value)
        {
            if (value is null)
                return true;
            return !Regex.IsMatch(value.ToString(), @"\.\d+");
        }

        /// <summary>
        /// Parses with the current culture's number format, so inputs such as "1,5" can give
        /// different results on different machines.
        /// </summary>
        public static bool IsNumeric(this object value)
        {
            if (value is null)
                return false;
            double temp = 0;
            return double.TryParse(value.ToString(), out temp);
        }
        public static bool IsGuid(this object value)
        {
            if (value is null)
                return false;
            Guid temp = Guid.Empty;
            return Guid.TryParse(value.ToString(), out temp);
        }
        public static bool IsDateTime(this object value)
        {
            if (value is null)
                return false;
            DateTime temp = DateTime.MinValue;
            return DateTime.TryParse(value.ToString(), out temp);
        }
        /// <summary>
        /// Requires a literal "+86", then 1, then a second digit from 1, 3, 5, 7 or 8, then nine
        /// more digits, which makes eleven digits after the prefix.
        /// </summary>
        public static bool MatchesFormatA(this object value)
        {
            if (value is null)
                return false;
            return Regex.IsMatch(value.ToString(), @"^\+86(1(1|3|5|7|8)[0-9]{1}[0-9]{8})$");
        }
        public static bool MatchesFormatB(this object value)
        {
            if (value is null)
                return false;
            // Inside the class [^4,\D], 4, the comma and every non-digit are excluded, so after 15
            // any digit but 4 may follow; the whole text is eleven digits long.
            return Regex.IsMatch(value.ToString(), @"^((13[0-9])|(15[^4,\D])|(18[0,5-9]))\d{8}$");
        }
        public static bool MatchesFormatC(this object value)
        {
            if (value is null)
                return false;
            return Regex.IsMatch(value.ToString(), @"^(13[4,5,6,7,8,9]|15[0,8,9,1,7]|188|187)\d{8}$");
        }
        public static bool MatchesPhoneNoPattern(this object value)
        {
            if (value is null)
                return false;
            // Requires 1, then a digit from 3 to 9, then nine digits, which makes eleven digits in
            // all, e.g. "13912345678".
            return Regex.IsMatch(value.ToString(), @"^1(3|4|5|6|7|8|9)\d{9}$");
        }
        public static bool MatchesFormatE(this object value)
        {
            if (value is null)
                return false;
            // Uses the same two leading digits as MatchesPhoneNoPattern but only five more digits,
            // so exactly seven digits in total.
            return Regex.IsMatch(value.ToString(), @"^1(3|4|5|6|7|8|9)\d{5}$");
        }
        /// <summary>
        /// regexps is cast to string, so a non-string argument throws InvalidCastException, and a
        /// new Regex is built on every call.
        /// </summary>
        public static bool MatchesRegex(this object value, object regexps)
        {
            if (value is null)
                return false;
            return new Regex((string)regexps).IsMatch(value.ToString());
        }

        /// <summary>
        /// Returns true when Type.Name contains any of the three substrings; string.Contains
        /// compares ordinally and is case-sensitive.
        /// </summary>
        public static bool HasSpecialTypeName(this Type value)
        {
            var typeName = value.Name;
            if (typeName.Contains("<PrivateImplementationDetails>{"))
                return true;
            if (typeName.Contains("<>f__AnonymousType"))
                return true;
            if (typeName.Contains("window_"))
                return true;
            return false;
        }
        /// <summary>
        /// Null becomes "" and therefore gives false.
        /// </summary>
        public static bool StartsWithMarker(this object value)
        {
            return (value ?? "").ToString().StartsWith("-9");
        }
        /// <summary>
        /// Stricter than StartsWithMarker, since the whole text must be "-9" followed only by one
        /// or more digits: "-912" matches and "-9a" does not.
        /// </summary>
        public static bool MatchesMarkerRegex(this object value)
        {
            return (value ?? "").ToString().MatchesRegex(@"^-9\d{1,}$");
        }
        /// <summary>
        /// Handles null the same way as StartsWithMarker, but tests for "-8".
        /// </summary>
        public static bool StartsWithPrefix(this object value)
        {
            return (value ?? "").ToString().StartsWith("-8");
        }
    }
}
