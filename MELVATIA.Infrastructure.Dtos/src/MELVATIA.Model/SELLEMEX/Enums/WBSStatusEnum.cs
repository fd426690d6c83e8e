namespace MELVATIA.Model.SELLEMEX.Enums;

/// <summary>
/// Statuses of a work breakdown structure update.
/// </summary>
public enum WBSStatusEnum
{
    /// <summary>
    /// The update was submitted.
    /// </summary>
    Submitted = 1
}
