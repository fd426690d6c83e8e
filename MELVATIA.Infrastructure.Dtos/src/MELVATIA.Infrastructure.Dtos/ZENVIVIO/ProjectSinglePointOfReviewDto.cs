using MELVATIA.Model.ZENVIVIO.SerializedObjects;

namespace MELVATIA.Infrastructure.Dtos.ZENVIVIO;

/// <summary>
/// Single point of review of a project.
/// </summary>
public class ProjectSinglePointOfReviewDto
{
    /// <summary>
    /// Gets or sets the serialized review data.
    /// </summary>
    public SinglePointOfReviewData Data { get; set; }
}
