/*
 * Holds a subsidiary record checked by data annotation validation: Name is required and capped at
 * 200 characters, while the subsidiary code and industry classification id are optional.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a subsidiary.
/// </summary>
public class SubsidiaryBase
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(200, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "Name")]
    public string Name { get; set; }

    [Display(Name = "Subsidiary Code")]
    public string SubsidiaryCode { get; set; }

    [Display(Name = "Industry Classification")]
    public int? IndustryClassificationId { get; set; }
}
