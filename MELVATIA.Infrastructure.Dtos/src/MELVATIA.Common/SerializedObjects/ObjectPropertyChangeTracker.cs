namespace MELVATIA.Common.SerializedObjects;

/// <summary>
/// Serialized property changes of a tracked entity.
/// </summary>
public class ObjectPropertyChangeTracker
{
    /// <summary>
    /// Each entry holds a property name with its old and new values.
    /// </summary>
    public List<PropertyChange> PropertyChanges { get; set; }
}
