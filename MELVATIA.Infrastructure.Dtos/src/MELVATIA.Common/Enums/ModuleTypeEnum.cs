namespace MELVATIA.Common.Enums;

/// <summary>
/// Modules of the product.
/// </summary>
public enum ModuleTypeEnum
{
}
