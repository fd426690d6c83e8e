using System.Collections.Generic;
using MELVATIA.Model.ElraNix;

namespace MELVATIA.Infrastructure.Dtos.Reports
{
    /// <summary>
    /// Data Transfer Object
    /// </summary>
    public class BurnDownReportUnprocessedDto
    {
        public List<ReportProjectDto> List { get; set; }

        public int RequestedProjectCount { get; set; }

        /// <summary>
        /// These are the saved burn-down projections. 
        /// </summary>
        public List<BurnDownProjection> BurnDownProjections { get; set; }
    }
}
