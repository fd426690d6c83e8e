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

    /// <summary>
    /// A null list equals an empty one. Names compare level by level, so reordered levels differ.
    /// </summary>
    public override bool Equals(object obj) => obj is WBSTaskNamesData other && (TaskNames ?? []).SequenceEqual(other.TaskNames ?? []);

    public override int GetHashCode() => TaskNames?.Count ?? 0;
}
