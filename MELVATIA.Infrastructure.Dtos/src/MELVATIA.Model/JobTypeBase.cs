using MELVATIA.Model.Enums;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a job type.
/// </summary>
public class JobTypeBase
{
    /// <summary>
    /// Typed as JobTypeEnum; an int outside 1 to 6 still casts but has no named member.
    /// </summary>
    public JobTypeEnum JobTypeId { get; set; }

    public string Name { get; set; }
}
