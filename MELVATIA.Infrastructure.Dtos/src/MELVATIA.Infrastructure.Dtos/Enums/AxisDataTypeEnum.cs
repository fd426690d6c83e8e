namespace MELVATIA.Infrastructure.Dtos.Enums;

/// <summary>
/// Chart axis data types.
/// </summary>
public enum AxisDataTypeEnum
{
}
