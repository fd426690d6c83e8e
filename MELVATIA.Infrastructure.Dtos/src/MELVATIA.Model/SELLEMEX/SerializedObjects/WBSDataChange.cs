using MELVATIA.Model.SELLEMEX.Enums;

namespace MELVATIA.Model.SELLEMEX.SerializedObjects;

/// <summary>
/// One task change in a work breakdown structure change.
/// </summary>
public class WBSDataChange
{
    /// <summary>
    /// Gets or sets the type of change.
    /// </summary>
    public WBSDataChangeTypeEnum ChangeType { get; set; }

    /// <summary>
    /// Gets or sets the task as it was before the change.
    /// </summary>
    public WBSTaskBase From { get; set; }

    /// <summary>
    /// Only the change type, task id and BLHB are compared. Two null From tasks are equal.
    /// </summary>
    public override bool Equals(object obj) => obj is WBSDataChange other && other.ChangeType == ChangeType
        && other.From?.WBSTaskId == From?.WBSTaskId && other.From?.BLHB == From?.BLHB;

    /// <summary>
    /// BLHB is not hashed, and equal changes still hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(ChangeType, From?.WBSTaskId);
}
