namespace MELVATIA.Infrastructure.Dtos.ZENVIVIO;

/// <summary>
/// Schedule of a project's single point of review.
/// </summary>
public class ProjectSinglePointOfReviewScheduleDto
{
}
