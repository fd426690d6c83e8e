namespace MELVATIA.Model.SELLEMEX.SerializedObjects;

/// <summary>
/// Serialized data of a work breakdown structure change.
/// </summary>
public class WBSChangeData
{
    /// <summary>
    /// Gets or sets the task changes.
    /// </summary>
    public List<WBSDataChange> Changes { get; set; }

    /// <summary>
    /// A null list equals an empty one, and both hash to 0 below. Changes compare in order.
    /// </summary>
    public override bool Equals(object obj) => obj is WBSChangeData other && (Changes ?? []).SequenceEqual(other.Changes ?? []);

    public override int GetHashCode() => Changes?.Count ?? 0;
}
