/*
 * Carries the overall line chart set, whose x values are DateTime points.
 */
using MELVATIA.Infrastructure.Dtos.Outputs;
using System;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    public class ProductivityDifferentialPageDto
    {
        public LineChartsDto<DateTime> OverallPdChartDto { get; set; }
    }
}
