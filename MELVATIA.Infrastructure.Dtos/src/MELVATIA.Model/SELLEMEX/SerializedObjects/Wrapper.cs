namespace MELVATIA.Model.SELLEMEX.SerializedObjects;

/// <summary>
/// Wraps a value.
/// </summary>
public class Wrapper<T>
{
    /// <summary>
    /// Gets or sets the wrapped value.
    /// </summary>
    public T Value { get; set; }

    /// <summary>
    /// Compares the values, so SequenceEqual over wrapper lists compares their contents.
    /// </summary>
    public override bool Equals(object obj) => obj is Wrapper<T> other && EqualityComparer<T>.Default.Equals(other.Value, Value);

    /// <summary>
    /// A null value hashes to 0.
    /// </summary>
    public override int GetHashCode() => Value?.GetHashCode() ?? 0;
}
