namespace MELVATIA.Model.ElraNix;

/// <summary>
/// Base entity of a project's accounting figures.
/// </summary>
public class AccountingBase
{
    /// <summary>
    /// Gets or sets the total cost to date.
    /// </summary>
    public decimal? TotalCostToDate { get; set; }

    /// <summary>
    /// Gets or sets the total labor cost incurred to date.
    /// </summary>
    public decimal? TotalLaborCostIncurredToDate { get; set; }

    /// <summary>
    /// Gets or sets the total labor hours to date.
    /// </summary>
    public decimal? TotalLaborHoursToDate { get; set; }
}
