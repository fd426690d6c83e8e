using System.Reflection;
using SmartishTable.Filters;

namespace MELVATIA.Web.Client.Common.SmartishTableHelpers;

/// <summary>
/// The starting filter operator of each column of a list page, by property name.
/// </summary>
public static class SmartishTableHelpers
{
    /// <summary>
    /// The text operator of every property, set to <paramref name="defaultOperator"/>.
    /// </summary>
    public static Dictionary<string, StringOperators> GetStringOperatorsForTypeProperties(List<PropertyInfo> objectProperties, StringOperators defaultOperator = default) =>
        MapNamesTo(objectProperties, defaultOperator);

    /// <summary>
    /// The number operator of every property, set to <paramref name="defaultOperator"/>.
    /// </summary>
    public static Dictionary<string, NumericOperators> GetNumericOperatorsForTypeProperties(List<PropertyInfo> objectProperties, NumericOperators defaultOperator = default) =>
        MapNamesTo(objectProperties, defaultOperator);

    /// <summary>
    /// The date operator of every property, set to <paramref name="defaultOperator"/>.
    /// </summary>
    public static Dictionary<string, DateTimeOperators> GetDateTimeOperatorsForTypeProperties(List<PropertyInfo> objectProperties, DateTimeOperators defaultOperator = default) =>
        MapNamesTo(objectProperties, defaultOperator);

    /// <summary>
    /// Distinct keeps ToDictionary from throwing when two properties share a name; for example,
    /// names Name, Id, Name give two keys. Every name gets the same operator, and an empty list
    /// gives an empty dictionary.
    /// </summary>
    private static Dictionary<string, T> MapNamesTo<T>(List<PropertyInfo> properties, T value) =>
        properties.Select(p => p.Name).Distinct().ToDictionary(name => name, _ => value);
}
