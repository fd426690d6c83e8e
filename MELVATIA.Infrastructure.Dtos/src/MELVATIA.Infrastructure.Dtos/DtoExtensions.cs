using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace MELVATIA.Infrastructure.Dtos;

/// <summary>
/// Helpers that the data transfer objects use in their comparisons and display properties.
/// </summary>
public static class DtoExtensions
{
    /// <summary>
    /// Gives an empty string for null.
    /// </summary>
    public static string IfNullThenEmptyString(this string value) => value ?? string.Empty;

    /// <summary>
    /// Gives the enum value's <see cref="DisplayAttribute"/> name, else its name; an empty string for null.
    /// </summary>
    public static string GetDisplayName(this Enum value)
    {
        if (value == null) return string.Empty;
        // A combined flags value or an undefined number has no matching member. For those, the
        // plain ToString text is returned.
        var member = value.GetType().GetMember(value.ToString()).FirstOrDefault();
        return member?.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? value.ToString();
    }

    /// <summary>
    /// Removes the trailing zeros of the decimal.
    /// </summary>
    public static decimal Normalize(this decimal value) => value / 1.000000000000000000000000000000000m;
}
