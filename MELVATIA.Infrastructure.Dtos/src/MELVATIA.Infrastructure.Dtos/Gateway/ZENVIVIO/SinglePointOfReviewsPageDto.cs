using MELVATIA.Infrastructure.Dtos.ZENVIVIO;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ZENVIVIO
{
    /// <summary>
    /// The dto for the SinglePointOfReviews Page
    /// </summary>
    public class SinglePointOfReviewsPageDto : ListPageDto<ProjectSinglePointOfReviewDto>
    {
        /// <summary>
        /// Gets or sets the Schedule
        /// </summary>
        public ProjectSinglePointOfReviewScheduleDto ScheduleDto { get; set; }

        /// <summary>
        /// Gets or sets project percent complete
        /// </summary>
        public decimal? ProjectPercentComplete { get; set; }
    }
}
