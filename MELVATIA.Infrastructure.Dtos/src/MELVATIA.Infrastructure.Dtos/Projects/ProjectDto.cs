using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.Projects;

/// <summary>
/// Project Dto
/// </summary>
public class ProjectDto: ProjectBase
{
}
