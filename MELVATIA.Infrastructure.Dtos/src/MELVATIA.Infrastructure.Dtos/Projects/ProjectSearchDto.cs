namespace MELVATIA.Infrastructure.Dtos.Projects;

/// <summary>
/// Project Search Dto
/// </summary>
public class ProjectSearchDto
{
    /// <summary>
    /// Not initialized, so it is null unless the caller sets it.
    /// </summary>
    public string SearchText { get; set; }
}
