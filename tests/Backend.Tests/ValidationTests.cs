/*
 * Pins four value-check classes, reached through short aliases, by calling each static method with
 * values on both sides of its rule. The first test runs the string-membership check of all four
 * through one delegate list. Each of the other tests covers one class. Start and End bound the
 * date ranges, and Some is a fresh GUID for the GUID checks.
 */
using System;
using System.Collections.Generic;
using Xunit;
using E = Extensions.ValidationExtensions;
using V = Validation.Extensions.ValueExtensions;
using V2 = Validation2.ValidationExtensions;
using VC = ValueChecks.ValueExtensions;

namespace Backend.Tests
{
    /// <summary>
    /// Value checks of each of the four validation classes.
    /// </summary>
    public class ValidationTests
    {
        /// <summary>
        /// The date ranges include both ends: Start and End are inside, the day before Start and
        /// the day after End are not.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2024, 1, 1), End = new DateTime(2024, 12, 31);
        /// <summary>
        /// A new random GUID, distinct from Guid.Empty, used where a check must see a present
        /// value.
        /// </summary>
        private static readonly Guid Some = Guid.NewGuid();

        [Fact]
        public void StringMembershipNeedsAnEqualString()
        {
            // Each method group must convert to this one delegate type, so every class's check
            // takes object and string[].
            foreach (Func<object, string[], bool> isAnyOf in new Func<object, string[], bool>[] { E.IsAnyOf, V.IsAnyOf, V2.IsOneOf, VC.IsAnyOf })
            {
                Assert.True(isAnyOf("bc", new[] { "x", "bc" }));
                // Only an equal string counts: bc inside abcd and the empty string don't match.
                Assert.False(isAnyOf("abcd", new[] { "bc", "" }));
                // The number 5 doesn't equal the string 5; the value isn't turned into text.
                Assert.False(isAnyOf(5, new[] { "5" }));
                Assert.False(isAnyOf("abcd", new string[0]));
            }
        }

        [Fact]
        public void ExtensionsValidationExtensionsChecksValues()
        {
            // Both bounds are inclusive: 5 is within 1 to 5, 6 is not.
            Assert.True(E.IsBetween(5, 1, 5));
            Assert.False(E.IsBetween(6, 1, 5));
            Assert.True(E.IsDateBetween(End, Start, End));
            Assert.False(E.IsDateBetween(End.AddDays(1), Start, End));
            Assert.True(E.IsOneOf(3, 1, 3));
            Assert.False(E.IsOneOf(2, 1, 3));
            // DBNull counts as empty, but a single space does not, so no trimming happens.
            Assert.True(E.IsNullOrEmpty(DBNull.Value));
            Assert.False(E.IsNullOrEmpty(" "));
            Assert.True(E.IsEmptyNullableGuid(null));
            Assert.False(E.IsEmptyNullableGuid(Some));
            Assert.True(E.IsEmptyGuid(Guid.Empty));
            // Zero is a value; only null is not.
            Assert.True(E.HasValue(0));
            Assert.False(E.HasValue(null));
            Assert.True(E.HasItems(new List<object> { 1 }));
            Assert.False(E.HasItems(new List<object>()));
            Assert.True(E.IsNumber("12"));
            Assert.False(E.IsNumber("twelve"));
            Assert.True(E.IsGuid(Some.ToString()));
            Assert.False(E.IsGuid("not a guid"));
            Assert.True(E.IsDate("2024-03-05"));
            // A null string gives false rather than throwing; the same holds for MatchesRegex
            // below.
            Assert.False(E.IsDate(null));
            Assert.True(E.MatchesRegex("a1", @"^\w\d$"));
            Assert.False(E.MatchesRegex(null, @"^\w\d$"));
        }

        [Fact]
        public void ValidationExtensionsValueExtensionsChecksValues()
        {
            Assert.True(V.IsInRange(1, 1, 5));
            Assert.False(V.IsInRange(0, 1, 5));
            Assert.True(V.IsInDateRange(Start, Start, End));
            Assert.False(V.IsInDateRange(Start.AddDays(-1), Start, End));
            Assert.True(V.IsOneOf("b", "a", "b"));
            Assert.True(V.IsNullOrEmpty(""));
            Assert.True(V.IsNullOrEmptyGuid(Guid.Empty));
            Assert.False(V.IsNullOrEmptyGuid(Some));
            Assert.False(V.IsEmptyGuid(Some));
            // Unlike Extensions.ValidationExtensions, this class treats DBNull as no value.
            Assert.False(V.HasValue(DBNull.Value));
            Assert.False(V.HasItems(null));
            // Guid.Empty counts as a placeholder, but an empty string does not.
            Assert.True(V.IsNullOrPlaceholder(Guid.Empty));
            Assert.False(V.IsNullOrPlaceholder(""));
            Assert.True(V.MatchesDatePattern("2024-02-31"));
            // The date pattern checks the text's form: a year of 1899 fails, and null counts as
            // not matching.
            Assert.False(V.MatchesDatePattern("1899-01-01"));
            Assert.True(V.DoesNotMatchDatePattern(null));
            Assert.True(V.IsNumeric("-3"));
            Assert.True(V.IsGuid(Some));
            Assert.True(V.IsDateTime("2024-03-05 10:00"));
            // A single-digit minute still matches the date-time pattern.
            Assert.True(V.MatchesDateTimePattern("2020-01-01 12:5"));
            // A sign and a missing integer part are allowed, but a trailing dot with no digits
            // fails.
            Assert.True(V.MatchesDecimalPattern("-.5"));
            Assert.False(V.MatchesDecimalPattern("5."));
            Assert.True(V.MatchesPatternThree("user.name@x"));
            Assert.False(V.MatchesPatternThree("short"));
            Assert.True(V.MatchesPatternFour("a+b_c"));
            Assert.False(V.MatchesPatternFour("a@bcd"));
            Assert.True(V.MatchesEmailPattern("ann.lee@mail.example.com"));
            Assert.False(V.MatchesEmailPattern("Ann@mail.com"));
            Assert.True(V.MatchesRegex("abc", "^a"));
            // A non-string pattern throws InvalidCastException instead of being turned into text.
            Assert.Throws<InvalidCastException>(() => V.MatchesRegex("abc", 1));
        }

        [Fact]
        public void Validation2ValidationExtensionsChecksValues()
        {
            Assert.True(V2.IsBetween(3, 1, 5));
            Assert.True(V2.IsDateBetween(Start, Start, End));
            Assert.True(V2.IsIn('b', 'a', 'b'));
            Assert.True(V2.IsNullOrDbNull(null));
            Assert.True(V2.IsNullOrEmptyGuid(null));
            Assert.True(V2.IsEmptyGuid(Guid.Empty));
            Assert.True(V2.IsNotNullOrEmpty("x"));
            // An array holding only null still has items: the count matters, not the values.
            Assert.True(V2.HasItems(new object[] { null }));
            Assert.True(V2.IsNullOrZero(0));
            // The number 0 is zero here, but the text 0.0 is not.
            Assert.False(V2.IsNullOrZero("0.0"));
            // IsPatternMatch needs the dot: 1.5 matches and 15 does not; null counts as not
            // matching.
            Assert.True(V2.IsPatternMatch("1.5"));
            Assert.False(V2.IsPatternMatch("15"));
            Assert.True(V2.IsNotPatternMatch(null));
            Assert.True(V2.IsNumeric(1.5));
            Assert.False(V2.IsGuid(""));
            Assert.False(V2.IsDateTime("yesterday"));
            Assert.True(V2.MatchesFormatA("+8613812345678"));
            Assert.True(V2.MatchesFormatB("15012345678"));
            // This input differs from the accepted one above only in its third digit.
            Assert.False(V2.MatchesFormatB("15412345678"));
            Assert.True(V2.MatchesFormatC("18812345678"));
            Assert.True(V2.MatchesPhoneNoPattern("19912345678"));
            Assert.True(V2.MatchesFormatE("1991234"));
            Assert.True(V2.MatchesRegex("abc", "c$"));
            // An anonymous type's name passes; string's does not.
            Assert.True(V2.HasSpecialTypeName(new { A = 1 }.GetType()));
            Assert.False(V2.HasSpecialTypeName(typeof(string)));
            Assert.True(V2.StartsWithMarker("-91"));
            Assert.False(V2.StartsWithMarker(null));
            Assert.True(V2.MatchesMarkerRegex("-912"));
            // MatchesMarkerRegex needs more than the two-character start that StartsWithMarker
            // accepts.
            Assert.False(V2.MatchesMarkerRegex("-9"));
            Assert.True(V2.StartsWithPrefix("-80"));
        }

        [Fact]
        public void ValueChecksValueExtensionsChecksValues()
        {
            // A range whose bounds are equal still holds that value.
            Assert.True(VC.IsInRange(5, 5, 5));
            Assert.True(VC.IsBetween(End, Start, End));
            Assert.True(VC.IsIn(2, 1, 2));
            Assert.True(VC.IsNullOrEmpty(null));
            Assert.False(VC.IsNullOrEmptyGuid(Some));
            Assert.True(VC.IsEmptyGuid(default(Guid)));
            Assert.False(VC.HasText(""));
            Assert.True(VC.HasAnyItems(new object[] { "x" }));
            // Unlike Validation2, the text 0 counts as zero here.
            Assert.True(VC.IsNullOrZero("0"));
            Assert.True(VC.MatchesPatternOne("v1.25"));
            // Without a dot the pattern fails, while a letter prefix before the number is
            // accepted.
            Assert.False(VC.MatchesPatternOne("125"));
            Assert.False(VC.IsNullOrNotMatchingPattern("1.5"));
            Assert.True(VC.IsNumeric("7"));
            // GUID text without hyphens, format N, is accepted.
            Assert.True(VC.IsGuid(Some.ToString("N")));
            Assert.True(VC.IsDateTime("2024-03-05"));
            Assert.True(VC.MatchesIntPattern("-42"));
            Assert.False(VC.MatchesIntPattern("4.2"));
            Assert.True(VC.MatchesDecimalPattern("4.2"));
            Assert.False(VC.MatchesDecimalPattern("4.2.1"));
            Assert.True(VC.MatchesEmailPattern("ann@example.com"));
            Assert.False(VC.MatchesEmailPattern("ann.example.com"));
            Assert.True(VC.MatchesPhoneNoPattern("13812345678"));
            // This input differs from the accepted one only in its second digit.
            Assert.False(VC.MatchesPhoneNoPattern("12812345678"));
            Assert.True(VC.MatchesUrlPattern("https://example.com/a?b=1"));
            Assert.False(VC.MatchesUrlPattern("example.com"));
            // A number is matched through its text: 12 satisfies ^\d+$.
            Assert.True(VC.MatchesRegex(12, @"^\d+$"));
            Assert.False(VC.TypeNameMatches(typeof(int?)));
            Assert.True(VC.StartsWithMarker("-95"));
            Assert.True(VC.MatchesMarkerRegex("-95"));
            Assert.False(VC.MatchesMarkerRegex(null));
            Assert.True(VC.StartsWithPrefix("-8x"));
            // null gives false rather than throwing.
            Assert.False(VC.StartsWithPrefix(null));
        }
    }
}
