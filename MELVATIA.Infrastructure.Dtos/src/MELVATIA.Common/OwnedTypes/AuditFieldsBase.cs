using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.OwnedTypes;

/// <summary>
/// Base of the audit fields.
/// </summary>
public class AuditFieldsBase
{
    /// <summary>
    /// Kept as a DateTime; AuditFieldsDto converts it to local time for its date-only views.
    /// </summary>
    [Display(Name = "Created Date/Time")]
    public DateTime CreatedDateTime { get; set; }

    [Display(Name = "Updated Date/Time")]
    public DateTime UpdatedDateTime { get; set; }
}
