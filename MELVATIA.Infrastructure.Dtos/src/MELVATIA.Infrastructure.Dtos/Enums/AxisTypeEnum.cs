namespace MELVATIA.Infrastructure.Dtos.Enums;

/// <summary>
/// Chart axis types.
/// </summary>
public enum AxisTypeEnum
{
}
