using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.Enums;

/// <summary>
/// Types of burn down report.
/// </summary>
public enum BurnDownReportTypeEnum
{
    /// <summary>
    /// Grouped by time.
    /// </summary>
    [Display(Name = "Time")]
    Time = 1,

    /// <summary>
    /// Grouped by project team member.
    /// </summary>
    [Display(Name = "Project Team")]
    ProjectTeam = 2,

    /// <summary>
    /// Grouped by customer.
    /// </summary>
    [Display(Name = "Customer")]
    Customer = 3,

    /// <summary>
    /// Grouped by market segment and category.
    /// </summary>
    [Display(Name = "Market Segment")]
    MarketSegment = 4,

    /// <summary>
    /// Grouped by state and county.
    /// </summary>
    [Display(Name = "Location")]
    Location = 5
}
