using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a work type lookup.
/// </summary>
public class WorkTypeLookupBase
{
    public int WorkTypeLookupId { get; set; }

    public int CompanyId { get; set; }

    [Display(Name = "Name")]
    public string Name { get; set; }

    /// <summary>
    /// Nullable, so a lookup need not be mapped to a work type.
    /// </summary>
    [Display(Name = "Work Type Mapped To")]
    public int? WorkTypeId { get; set; }
}
