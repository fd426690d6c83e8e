using System.Globalization;

namespace MELVATIA.Common.Helpers;

/// <summary>
/// Number formatting helpers.
/// </summary>
public static class NumberExtensions
{
    /// <summary>
    /// Formats the number with thousands separators and at most two decimals.
    /// </summary>
    public static string ToValueString(this decimal value) => value.ToString("#,##0.##", CultureInfo.InvariantCulture);

    /// <summary>
    /// Formats the number as US dollars.
    /// </summary>
    public static string ToCurrencyString(this decimal value) => value.ToString("C2", CultureInfo.GetCultureInfo("en-US"));
}
