/*
 * Declares an abstract contract for a store that maps string names to items, plus a set of
 * extension-method predicates that check single values. The predicates share no state. Most turn
 * the value into text with ToString before parsing it or matching it against a regex field of the
 * class. Text checks return false for null, while the IsNullOr checks return true.
 */
#pragma warning disable CS1591
#pragma warning disable CS1587
#pragma warning disable CS1573
#pragma warning disable CS0419

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace KeyValueStore
{
    #region Common Repository
    /// <summary>
    /// Every member is abstract, so what happens on a missing or duplicate name is up to each
    /// subclass.
    /// </summary>
    abstract class KeyValueStoreBase<TContext>
    {
        /// <summary>
        /// The three counters are plain public fields with no logic here, so whoever uses them must
        /// keep them up to date.
        /// </summary>
        public int PrimaryCount;

        public int SecondaryCount;

        public int TertiaryCount;

        public abstract TContext this[string propertyName] { get; }

        public abstract void Set(string propertyName, TContext item);

        public abstract bool ContainsKey(string propertyName);

        public abstract TContext Get(string propertyName);

        public abstract IEnumerable<string> Keys();

        public abstract void Remove(string propertyName);

        public abstract void Clear();

        /// <summary>
        /// The predicate is given each stored name, not the item.
        /// </summary>
        public abstract void RemoveWhere(Func<string, bool> predicate);
    }
    #endregion
}
namespace ValueChecks
{
    #region Extension methods
    static partial class ValueExtensions
    {
        // Int extension
        public static bool IsInRange(this int thisValue, int sValue, int eValue) => thisValue >= sValue && thisValue <= eValue;

        // Date Time extension

        public static bool IsBetween(this DateTime thisValue, DateTime sValue, DateTime eValue) => thisValue >= sValue && thisValue <= eValue;

        // Object extension

        public static bool IsIn<T>(this T thisValue, params T[] values) => values.Contains(thisValue);

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so "Yes" does not match "yes". A null
        /// value matches a null entry in the list.
        /// </summary>
        public static bool IsAnyOf(this object thisValue, params string[] inValues)
        {
            // A value that is not a string matches no listed value.
            string text = thisValue as string;
            // Matches only a listed value equal to the text. An empty list gives false.
            return inValues.Any(it => it == text);
        }

        public static bool IsNullOrEmpty(this object thisValue)
        {
            // DBNull counts as empty here, but a value of only spaces does not.
            if (thisValue is null || thisValue == DBNull.Value)
            {
                return true;
            }

            return thisValue.ToString() == "";
        }

        /// <summary>
        /// Both a missing value and Guid.Empty count as empty.
        /// </summary>
        public static bool IsNullOrEmptyGuid(this Guid? thisValue)
        {
            if (thisValue is null)
            {
                return true;
            }
            else if (thisValue == Guid.Empty)
            {
                return true;
            }

            return false;
        }

        public static bool IsEmptyGuid(this Guid thisValue) => thisValue == Guid.Empty;

        /// <summary>
        /// Gives the exact negation of IsNullOrEmpty for every input, DBNull included.
        /// </summary>
        public static bool HasText(this object thisValue)
        {
            if (thisValue is null || thisValue == DBNull.Value)
            {
                return false;
            }

            return thisValue.ToString() != "";
        }

        /// <summary>
        /// Because the parameter is IEnumerable&lt;object&gt;, covariance accepts a
        /// List&lt;string&gt; but not a List&lt;int&gt;.
        /// </summary>
        public static bool HasAnyItems(this IEnumerable<object> thisValue)
        {
            // Count() enumerates the whole sequence, so a lazy sequence is run in full here.
            if (thisValue is null || thisValue.Count() == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike IsNullOrEmpty, DBNull is not treated as null. Its text is "", so the result is
        /// false.
        /// </summary>
        public static bool IsNullOrZero(this object thisValue)
        {
            if (thisValue is null)
            {
                return true;
            }

            // The match is on exact text. A double 0.0 prints "0" and gives true, but decimal
            // 0.00m prints "0.00" and gives false.
            return thisValue.ToString() == "0";
        }

        public static bool MatchesPatternOne(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            return Regex.IsMatch(thisValue.ToString(), PatternOne);
        }

        /// <summary>
        /// Gives the negation of MatchesPatternOne for every input.
        /// </summary>
        public static bool IsNullOrNotMatchingPattern(this object thisValue)
        {
            if (thisValue is null)
            {
                return true;
            }

            return !Regex.IsMatch(thisValue.ToString(), PatternOne);
        }

        public static bool IsNumeric(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            double value = 0;
            // TryParse uses the current culture, so "1,5" may pass or fail depending on it.
            // Exponent forms such as "1e3" pass. The parsed value is thrown away.
            return double.TryParse(thisValue.ToString(), out value);
        }

        public static bool IsGuid(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            Guid guid = Guid.Empty;
            // Only the success flag is used. The parsed Guid is thrown away.
            return Guid.TryParse(thisValue.ToString(), out guid);
        }

        public static bool IsDateTime(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            DateTime value = DateTime.MinValue;
            // Parsing follows the current culture, so the same text can pass on one machine and
            // fail on another.
            return DateTime.TryParse(thisValue.ToString(), out value);
        }

        public static bool MatchesIntPattern(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            return Regex.IsMatch(thisValue.ToString(), IntPattern);
        }

        public static bool MatchesDecimalPattern(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            return Regex.IsMatch(thisValue.ToString(), DecimalPattern);
        }

        public static bool MatchesEmailPattern(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            return Regex.IsMatch(thisValue.ToString(), EmailPattern);
        }

        public static bool MatchesPhoneNoPattern(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            return Regex.IsMatch(thisValue.ToString(), PhoneNoPattern);
        }

        public static bool MatchesUrlPattern(this object thisValue)
        {
            if (thisValue is null)
            {
                return false;
            }

            return Regex.IsMatch(thisValue.ToString(), UrlPattern);
        }

        public static bool MatchesRegex(this object thisValue, object matchPattern)
        {
            if (thisValue is null)
            {
                return false;
            }

            // A pattern that is not a string throws InvalidCastException. A new Regex is built on
            // every call.
            return new Regex((string)matchPattern).IsMatch(thisValue.ToString());
        }

        public static bool TypeNameMatches(this Type thisValue)
        {
            string typeName = thisValue.Name;

            // All three substrings must appear in the type's short name. For example,
            // typeof(int?).Name is "Nullable`1", which gives false. A null Type throws
            // NullReferenceException.
            return typeName.Contains("Nullable") && typeName.Contains("ValueType") && typeName.Contains("Enum");
        }

        /// <summary>
        /// Null becomes "". Any other non-string value throws InvalidCastException at the cast.
        /// </summary>
        public static bool StartsWithMarker(this object thisValue) => ((string)(thisValue ?? "")).StartsWith(MarkerPrefix);

        /// <summary>
        /// Null is not rejected here. It is matched as "", so the result depends on whether the
        /// pattern accepts empty text.
        /// </summary>
        public static bool MatchesMarkerRegex(this object thisValue) => (thisValue ?? "").MatchesRegex(MarkerPattern);

        public static bool StartsWithPrefix(this object thisValue) => ((string)(thisValue ?? "")).StartsWith(KnownPrefix);
    }
    #endregion
}
