/*
 * One point on a line chart: a category of any type, an optional value, and an observed percent
 * complete.
 */
namespace MELVATIA.Infrastructure.Dtos.Outputs;

public class LineChartDataDto<T>
{
    public T Category { get; set; }
    public decimal? Value { get; set; }
    public decimal ObservedPercentComplete { get; set; }
}
