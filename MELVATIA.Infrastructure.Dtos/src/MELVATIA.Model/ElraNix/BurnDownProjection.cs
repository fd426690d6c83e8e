using MELVATIA.Common.OwnedTypes;
using MELVATIA.Model.Enums;

namespace MELVATIA.Model.ElraNix;

/// <summary>
/// Burn down projection entity.
/// </summary>
public class BurnDownProjection
{
    /// <summary>
    /// Gets or sets the burn down projection id.
    /// </summary>
    public int BurnDownProjectionId { get; set; }

    /// <summary>
    /// Gets or sets the company id.
    /// </summary>
    public int CompanyId { get; set; }

    /// <summary>
    /// Gets or sets the report output value the projection applies to.
    /// </summary>
    public BurnDownReportOutputValue BurnDownProjectionType { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets whether this is the default projection.
    /// </summary>
    public bool IsDefault { get; set; }

    /// <summary>
    /// Gets or sets the serialized <see cref="SerializedObjects.BurnDownProjectionData"/>.
    /// </summary>
    public string Data { get; set; }

    /// <summary>
    /// Gets or sets the audit fields.
    /// </summary>
    public AuditFields AuditFields { get; set; }
}
