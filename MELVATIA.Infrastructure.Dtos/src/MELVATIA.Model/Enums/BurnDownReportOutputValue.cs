using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.Enums;

/// <summary>
/// Values a burn down report can output.
/// </summary>
public enum BurnDownReportOutputValue
{
    /// <summary>
    /// Contract or bid value.
    /// </summary>
    [Display(Name = "Contract/Bid Value")]
    ContractValue = 1,

    /// <summary>
    /// Total cost.
    /// </summary>
    [Display(Name = "Total Cost")]
    TotalCost = 2,

    /// <summary>
    /// Labor hours.
    /// </summary>
    [Display(Name = "Labor Hours")]
    LaborHours = 3
}
