using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.ElraNix;

/// <summary>
/// Base entity of a project's ElraNix (estimating) data.
/// </summary>
public class ProjectBase
{
    /// <summary>
    /// Gets or sets the subsidiary id.
    /// </summary>
    public int SubsidiaryId { get; set; }

    /// <summary>
    /// Gets or sets the division id.
    /// </summary>
    public int DivisionId { get; set; }

    /// <summary>
    /// Gets or sets the expected start date.
    /// </summary>
    [Display(Name = "Expected Start Date")]
    public DateTime? ExpectedStartDate { get; set; }

    /// <summary>
    /// Gets or sets the expected end date.
    /// </summary>
    [Display(Name = "Expected End Date")]
    public DateTime? ExpectedEndDate { get; set; }
}
