/*
 * Groups several line-chart series with shared lists of X and Y axes and a single title.
 */
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Outputs
{
    public class LineChartsDto<T>
    {
        public List<AxisDataDto> XAxes { get; set; }
        public List<AxisDataDto> YAxes { get; set; }
        public List<LineChartDto<T>> LineCharts { get; set; }
        public string Title { get; set; }
    }
}
