using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Reports
{
    /// <summary>
    /// Data Transfer Object
    /// </summary>
    public class DashboardReportDto
    {
        /// <summary>
        /// The sum of TotalBacklog and TotalPipeline.
        /// </summary>
        public decimal Total => TotalBacklog + TotalPipeline;
        /// <summary>
        /// The sum for all Pipeline Projects.
        /// </summary>
        public decimal TotalPipeline { get; set; }
        /// <summary>
        /// The corresponding sum for all Backlog Projects.
        /// </summary>
        public decimal TotalBacklog { get; set; }

        /// <summary>
        /// The count of PipelineProjects and BacklogProjects.
        /// </summary>
        public int TotalProjects => PipelineProjects + BacklogProjects;
        /// <summary>
        /// The number of Pipeline Projects.
        /// </summary>
        public int PipelineProjects { get; set; }
        /// <summary>
        /// The number of Backlog Projects.
        /// </summary>
        public int BacklogProjects { get; set; }

        public List<ProjectListingDto> MissingFinancialPipelinesProjects { get; set; }

        public List<ProjectListingDto> ExpiredBacklogProjects { get; set; }
    }
}
