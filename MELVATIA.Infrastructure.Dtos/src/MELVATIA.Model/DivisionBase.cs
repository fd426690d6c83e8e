/*
 * Holds a division record checked by data annotation validation: Name is required and capped at
 * 200 characters, and a subsidiary must be chosen.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a division.
/// </summary>
public class DivisionBase
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(200, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "Name")]
    public string Name { get; set; }

    [Display(Name = "Division Code")]
    public string DivisionCode { get; set; }

    [Display(Name = "Industry Classification")]
    public int? IndustryClassificationId { get; set; }

    /// <summary>
    /// The range starts at 1, so the int default of 0 fails with the message "Subsidiary is
    /// required.", because the Display name fills {0}.
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "{0} is required.")]
    [Display(Name = "Subsidiary")]
    public int SubsidiaryId { get; set; }

    public bool IsActive { get; set; }

    public bool IsDeleted { get; set; }
}
