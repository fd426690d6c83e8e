namespace MELVATIA.Common.Enums;

/// <summary>
/// Chart types.
/// </summary>
public enum ChartTypeEnum
{
}
