using MELVATIA.Common.Enums;

namespace MELVATIA.Common;

/// <summary>
/// Base entity of an entity change tracker record.
/// </summary>
public class EntityChangeTrackerBase
{
    public string EntityName { get; set; }

    public EntityChangeTrackerTypeEnum EntityChangeTrackerTypeId { get; set; }

    /// <summary>
    /// The text payload of the change record.
    /// </summary>
    public string Data { get; set; }

    public DateTime CreatedDateTime { get; set; }
}
