using MELVATIA.Model.ZENVIVIO;

namespace MELVATIA.Infrastructure.Dtos.ZENVIVIO;

/// <summary>
/// ZENVIVIO project data transfer object.
/// </summary>
public class ProjectDto : ProjectBase
{
    /// <summary>
    /// Equality rests on ProjectId alone, and the hash is that same id.
    /// </summary>
    public override bool Equals(object obj) => obj is ProjectDto other && other.ProjectId == ProjectId;

    public override int GetHashCode() => ProjectId;
}
