using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.Enums;

/// <summary>
/// Periods of a burn down report.
/// </summary>
public enum BurnDownReportPeriod
{
    /// <summary>
    /// Grouped by month.
    /// </summary>
    [Display(Name = "Monthly")]
    Monthly = 1
}
