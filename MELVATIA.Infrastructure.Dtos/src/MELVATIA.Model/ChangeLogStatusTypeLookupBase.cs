using System.ComponentModel.DataAnnotations;
using MELVATIA.Common.Enums;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a change log status type lookup.
/// </summary>
public class ChangeLogStatusTypeLookupBase
{
    public int ChangeLogStatusTypeLookupId { get; set; }

    public int CompanyId { get; set; }

    /// <summary>
    /// Required rejects null, empty and whitespace-only names by default.
    /// </summary>
    [Display(Name = "Name")]
    [Required(ErrorMessage = "{0} is required.")]
    public string Name { get; set; }

    /// <summary>
    /// This is a non-nullable enum, so an unset value is 0.
    /// </summary>
    [Display(Name = "Change Order Status Mapped To")]
    public ChangeLogStatusTypeEnum ChangeLogStatusTypeId { get; set; }
}
