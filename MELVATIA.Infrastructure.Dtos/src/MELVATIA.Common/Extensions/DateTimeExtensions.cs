using System.Globalization;

using MELVATIA.Common.Constants;

namespace MELVATIA.Common.Extensions;

/// <summary>
/// Date formatting helpers.
/// </summary>
public static class DateTimeExtensions
{
    /// <summary>
    /// Formats the date in the MELVATIA date format.
    /// </summary>
    public static string ToMELVATIADateString(this DateTime dateTime) => dateTime.ToString(DisplaySchemes.DateFormat, CultureInfo.InvariantCulture);

    /// <summary>
    /// Formats the date in the MELVATIA date format.
    /// </summary>
    public static string ToMELVATIADateString(this DateTimeOffset dateTime) => dateTime.ToString(DisplaySchemes.DateFormat, CultureInfo.InvariantCulture);
}
