namespace MELVATIA.Model.SELLEMEX.Enums;

/// <summary>
/// Types of task change in a work breakdown structure change.
/// </summary>
public enum WBSDataChangeTypeEnum
{
    /// <summary>
    /// The task was split into other tasks.
    /// </summary>
    SplitFrom = 1
}
