using MELVATIA.Model.SELLEMEX.Enums;

namespace MELVATIA.Model.SELLEMEX;

/// <summary>
/// Root of a work breakdown structure update period.
/// </summary>
public class WBSUpdatePeriodRoot
{
    /// <summary>
    /// Gets or sets the status of the percent complete update.
    /// </summary>
    public WBSStatusEnum PercentCompleteStatus { get; set; }

    /// <summary>
    /// Gets or sets the status of the accounting hours update.
    /// </summary>
    public WBSStatusEnum AccountingHoursStatus { get; set; }
}
