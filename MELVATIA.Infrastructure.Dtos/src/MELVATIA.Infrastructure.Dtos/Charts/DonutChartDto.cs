/*
 * Holds one category label and its value for a donut chart.
 */
namespace MELVATIA.Infrastructure.Dtos.Charts
{
    public class DonutChartDto
    {
        public string Category { get; set; }
        public long Value { get; set; }
    }
}
