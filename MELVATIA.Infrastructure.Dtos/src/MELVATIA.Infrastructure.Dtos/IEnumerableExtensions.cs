using System.Reflection;

namespace MELVATIA.Infrastructure.Dtos;

/// <summary>
/// Aggregates over lists of data transfer objects.
/// </summary>
public static class IEnumerableExtensions
{
    /// <summary>
    /// The aggregate to compute.
    /// </summary>
    public enum AggregateFunction
    {
        Sum
    }

    /// <summary>
    /// Computes the aggregate of every writable numeric property of the items into a new item; the ignored columns stay at their default.
    /// </summary>
    public static T GetAggregateForAllNumericProperties<T>(this IEnumerable<T> items, AggregateFunction function, string[] ignoreColumns = null) where T : new()
    {
        // Materialized once, so every property pass reads the same items instead of enumerating
        // the source again.
        var list = items.ToList();
        var result = new T();
        foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && !(ignoreColumns ?? []).Contains(p.Name)))
        {
            // Nullable numeric properties are summed too. Null values are skipped, so an all-null
            // column is set to zero rather than left null.
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (type != typeof(decimal) && type != typeof(int) && type != typeof(double) && type != typeof(long))
            {
                continue;
            }

            // Summed as decimal and converted back to the property type, e.g. ints 2 and 3 give
            // 5m, stored as 5.
            var value = list.Select(x => property.GetValue(x)).Where(v => v != null).Sum(Convert.ToDecimal);
            property.SetValue(result, Convert.ChangeType(value, type));
        }

        return result;
    }
}
