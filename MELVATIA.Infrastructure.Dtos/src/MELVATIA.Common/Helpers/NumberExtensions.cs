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
    /// Formats the number with thousands separators and at most two decimals.
    /// </summary>
    public static string ToValueString(this double value) => value.ToString("#,##0.##", CultureInfo.InvariantCulture);

    /// <summary>
    /// Formats the number with thousands separators and at most two decimals; empty for no number.
    /// </summary>
    public static string ToValueString(this double? value) => value?.ToValueString() ?? "";

    /// <summary>
    /// Formats the number as US dollars.
    /// </summary>
    public static string ToCurrencyString(this decimal value) => value.ToString("C2", CultureInfo.GetCultureInfo("en-US"));

    /// <summary>
    /// Formats the number as US dollars.
    /// </summary>
    public static string ToCurrencyString(this double value) => value.ToString("C2", CultureInfo.GetCultureInfo("en-US"));

    /// <summary>
    /// Formats the number as whole US dollars.
    /// </summary>
    public static string ToCurrencyNoDecimalString(this decimal value) => value.ToString("C0", CultureInfo.GetCultureInfo("en-US"));

    /// <summary>
    /// Formats the number with thousands separators and no decimals.
    /// </summary>
    public static string ToValueNoDecimalString(this decimal value) => value.ToString("#,##0", CultureInfo.InvariantCulture);

    /// <summary>
    /// Formats the fraction as a whole percentage (0.25 is "25%").
    /// </summary>
    public static string ToPercentNoDecimalString(this double value) => value.ToString("P0", CultureInfo.GetCultureInfo("en-US"));
}
