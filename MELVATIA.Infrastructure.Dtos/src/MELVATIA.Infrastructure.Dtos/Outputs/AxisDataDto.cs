/*
 * Settings for one chart axis: type, data type, label prefix and suffix, object-typed bounds,
 * which side it sits on, color, rotation, and an optional index of another axis to sync with.
 */
using MELVATIA.Infrastructure.Dtos.Enums;

namespace MELVATIA.Infrastructure.Dtos.Outputs;

public class AxisDataDto
{
    public string? Name { get; set; }
    public AxisTypeEnum AxisType { get; set; }
    public AxisDataTypeEnum AxisDataType { get; set; }
    public string? Prefix { get; set; }
    public string? Suffix { get; set; }
    public object? Min { get; set; }
    public object? Max { get; set; }
    public bool Opposite { get; set; }
    public int? SyncWithAxisIndex { get; set; }
    public string? Color { get; set; }
    public int? Rotation { get; set; }
}
