using MELVATIA.Common.SerializedObjects;

namespace MELVATIA.Model.SerializedObjects;

/// <summary>
/// Serialized data of a project.
/// </summary>
public class ProjectData
{
    public List<ProjectTypeData> ProjectTypes { get; set; }

    /// <summary>
    /// The project's working days, Sunday first.
    /// </summary>
    public List<WorkingDayData> WorkingDays { get; set; }

    /// <summary>
    /// Working days compare only by IsActive, day by day from Sunday, and their other fields are
    /// ignored. Null lists equal empty ones.
    /// </summary>
    public override bool Equals(object obj) => obj is ProjectData other && (ProjectTypes ?? []).SequenceEqual(other.ProjectTypes ?? [])
        && (WorkingDays ?? []).Select(d => d.IsActive).SequenceEqual((other.WorkingDays ?? []).Select(d => d.IsActive));

    public override int GetHashCode() => ProjectTypes?.Count ?? 0;
}
