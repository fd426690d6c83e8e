namespace MELVATIA.Common.SerializedObjects;

/// <summary>
/// One property change of a tracked entity.
/// </summary>
public class PropertyChange
{
    public string Name { get; set; }

    /// <summary>
    /// When read back with System.Text.Json, object values come back as JsonElement, not their
    /// original type.
    /// </summary>
    public object From { get; set; }

    public object To { get; set; }
}
