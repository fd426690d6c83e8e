using System.ComponentModel.DataAnnotations;
using System.Reflection;

using MELVATIA.Infrastructure.Dtos;

namespace MELVATIA.Web.Common;

/// <summary>
/// Lists and display texts of enum values.
/// </summary>
public static class EnumExtensions
{
    /// <summary>
    /// The distinct defined values of the enum in value order. Aliases of one value count once.
    /// </summary>
    public static List<T> GetList<T>() where T : struct, Enum => Enum.GetValues<T>().Distinct().Order().ToList();

    /// <summary>
    /// The distinct defined values of the enum in value order, without <paramref name="except"/> (e.g. the "no filter" operator).
    /// </summary>
    public static List<T> GetList<T>(T except) where T : struct, Enum => GetList<T>().Where(v => !v.Equals(except)).ToList();

    /// <summary>
    /// The value's <see cref="DisplayAttribute"/> name, else its name (the DTO library's <see cref="DtoExtensions.GetDisplayName"/>).
    /// </summary>
    public static string GetDisplayName(Enum value) => value.GetDisplayName();

    /// <summary>
    /// The value's <see cref="DisplayAttribute"/> description, else its name.
    /// </summary>
    public static string GetDescription(this Enum value) => GetDisplay(value)?.GetDescription() ?? value.ToString();

    /// <summary>
    /// For a value that is not a defined member, such as combined flags, ToString gives digits or a
    /// comma list, so no field matches and the callers fall back to ToString. For aliases, the name
    /// that ToString picks decides whose attribute is read.
    /// </summary>
    private static DisplayAttribute? GetDisplay(Enum value) =>
        value.GetType().GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>();
}
