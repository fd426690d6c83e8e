/*
 * Carries one line chart set whose x values are DateTime points.
 */
using MELVATIA.Infrastructure.Dtos.Outputs;
using System;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    public class LaborCodeDifferentialPageDto
    {
        public LineChartsDto<DateTime> LaborCodeDifferentialChartDto { get; set; }
    }
}
