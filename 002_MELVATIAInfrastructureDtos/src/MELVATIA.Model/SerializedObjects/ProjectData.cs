namespace MELVATIA.Model.SerializedObjects;

/// <summary>
/// Serialized data of a project.
/// </summary>
public class ProjectData
{
    public List<ProjectTypeData> ProjectTypes { get; set; }

    public override bool Equals(object? obj) => obj is ProjectData other && (ProjectTypes ?? []).SequenceEqual(other.ProjectTypes ?? []);

    public override int GetHashCode() => ProjectTypes?.Count ?? 0;
}
