using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.ZENVIVIO;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ZENVIVIO
{
    /// <summary>
    /// Represents the data in the SPOR List page
    /// </summary>
    public class SinglePointOfReviewPageDto
    {
        /// <summary>
        /// Gets or sets the SPOR
        /// </summary>
        public ProjectSinglePointOfReviewDto ProjectSinglePointOfReview { get; set; }

        /// <summary>
        /// Gets or sets the contract financials
        /// </summary>
        public FinancialsDto ContractFinancials { get; set; }

        /// <summary>
        /// Gets or sets the Contract Dto
        /// </summary>
        public ContractDto Contract { get; set; }

        /// <summary>
        /// Gets or sets the Project Last Update datetime
        /// </summary>
        public List<ProjectLastUpdatedDto> ProjectLastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the Project ChangeLogs
        /// </summary>
        public List<ChangeLogDto> ChangeLogs { get; set; }

        /// <summary>
        /// Gets or sets the SELLEMEX details
        /// </summary>
        public SELLEMEXDetailsDto SELLEMEXData { get; set; }

        /// <summary>
        /// Gets or sets the list of CostCodes
        /// </summary>
        public List<SelectOptionDto<int>> CostCodes { get; set; }

        /// <summary>
        /// Gets or sets the Schedule
        /// </summary>
        public ProjectSinglePointOfReviewScheduleDto ScheduleDto { get; set; }

        /// <summary>
        /// Gets or sets the New Schedule value that is used when saving the schedule information.
        /// </summary>
        public ProjectSinglePointOfReviewScheduleDto NewScheduleDto { get; set; }
    }
}
