namespace MELVATIA.Common.Enums;

/// <summary>
/// Financial line item types.
/// </summary>
public enum FinancialsLineItemType
{
    /// <summary>
    /// Numbered from 1, so a zero value names no line item type.
    /// </summary>
    Contract = 1,

    ApprovedCount = 2,

    PendingCount = 3,

    TotalProject = 4
}
