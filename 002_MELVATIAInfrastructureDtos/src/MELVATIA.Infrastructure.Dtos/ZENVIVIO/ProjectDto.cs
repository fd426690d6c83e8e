using MELVATIA.Model.ZENVIVIO;

namespace MELVATIA.Infrastructure.Dtos.ZENVIVIO;

/// <summary>
/// ZENVIVIO project data transfer object.
/// </summary>
public class ProjectDto : ProjectBase
{
}
