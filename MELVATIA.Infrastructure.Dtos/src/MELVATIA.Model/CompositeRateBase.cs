using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a composite rate.
/// </summary>
public class CompositeRateBase
{
    /// <summary>
    /// Gets or sets the composite rate.
    /// </summary>
    [Display(Name = "Composite Rate")]
    public decimal? CompositeRate { get; set; }

    /// <summary>
    /// Gets or sets the implementation date.
    /// </summary>
    [Display(Name = "Implementation Date")]
    public DateTime? ImplementationDate { get; set; }

    /// <summary>
    /// Gets or sets the labor costs.
    /// </summary>
    [Display(Name = "Labor Costs")]
    public decimal? LaborCosts { get; set; }

    /// <summary>
    /// Gets or sets the labor hours.
    /// </summary>
    [Display(Name = "Labor Hours")]
    public decimal? LaborHours { get; set; }
}
