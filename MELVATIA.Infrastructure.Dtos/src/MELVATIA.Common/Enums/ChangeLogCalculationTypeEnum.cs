using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.Enums;

/// <summary>
/// How the change log computes its prices.
/// </summary>
public enum ChangeLogCalculationTypeEnum
{
    /// <summary>
    /// The total price is derived from the total cost and the markup; option 2 reverses this.
    /// </summary>
    [Display(Name = "Calculate the Total Price by populating the Total Cost and Markup fields")]
    CalculateTotalPrice = 1,

    [Display(Name = "Calculate the Markup by populating the Total Cost and Submitted Price fields")]
    CalculateMarkup = 2
}
