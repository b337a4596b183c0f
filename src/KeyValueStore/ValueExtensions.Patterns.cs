/*
 * Private constants of the partial class: regular-expression texts and two prefixes, usable only
 * from its other parts.
 */
namespace ValueChecks
{
    /// <summary>
    /// The patterns and prefixes that ValueExtensions checks values against.
    /// </summary>
    static partial class ValueExtensions
    {
        private const string PatternOne = @"\.\d+";

        private const string IntPattern = @"^[+-]?\d+$";

        /// <summary>
        /// Matches ".5", "-3" and "+2.75" as whole texts, but not "2." or ".".
        /// </summary>
        private const string DecimalPattern = @"^[+-]?(\.\d+|\d+(\.\d+)?)$";

        private const string EmailPattern = @"^[a-z0-9]{1}[-_a-z0-9\.]+@[-_a-z0-9\.]+\.[a-z]{2,5}$";

        private const string PhoneNoPattern = @"^1(3|4|5|6|7|8|9)\d{9}$";

        private const string UrlPattern = @"^(https?|ftp)://[^\s/?#]+[^\s]*$";

        private const string MarkerPrefix = "-9";

        private const string MarkerPattern = @"^-9\d{1,}$";

        private const string KnownPrefix = "-8";
    }
}
