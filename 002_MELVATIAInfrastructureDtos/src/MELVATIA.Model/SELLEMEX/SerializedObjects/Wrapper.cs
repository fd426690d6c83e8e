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
}
