namespace MELVATIA.Model.SELLEMEX.SerializedObjects;

/// <summary>
/// Serialized level names of a work breakdown structure task.
/// </summary>
public class WBSTaskNamesData
{
    /// <summary>
    /// Gets or sets the task names, one per level.
    /// </summary>
    public List<Wrapper<string>> TaskNames { get; set; }
}
