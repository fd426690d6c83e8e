using System.Globalization;

namespace MELVATIA.Common.Constants;

/// <summary>
/// The date and time formats that MELVATIA displays.
/// </summary>
public static class DisplaySchemes
{
    /// <summary>
    /// Date format.
    /// </summary>
    public const string DateFormat = "MM/dd/yyyy";

    /// <summary>
    /// Date and time format.
    /// </summary>
    public const string DateTimeFormat = "MM/dd/yyyy h:mm tt";

    /// <summary>
    /// Formats the date and time in the MELVATIA date time format.
    /// </summary>
    public static string ToMELVATIADateTimeString(this DateTime dateTime) => dateTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
}
