/*
 * Describes one project row with its backlog and pipeline amounts, as listed in
 * DashboardReportDto.
 */
using System.ComponentModel.DataAnnotations;
using MELVATIA.Common.Enums;

namespace MELVATIA.Infrastructure.Dtos.Reports
{
    public class ProjectListingDto
    {
        public int ProjectId { get; set; }

        public ProjectStatusTypeEnum ProjectStatusId { get; set; }

        [Display(Name = "Proposal Number")]
        public string ProposalNumber { get; set; }

        public string Name { get; set; }

        public bool HasAccess { get; set; }

        public decimal Backlog { get; set; }

        public decimal Pipeline { get; set; }

        /// <summary>
        /// Computed on each read from two non-nullable decimals, so it is never null despite its
        /// type.
        /// </summary>
        public decimal? Total => Pipeline + Backlog;
    }
}
