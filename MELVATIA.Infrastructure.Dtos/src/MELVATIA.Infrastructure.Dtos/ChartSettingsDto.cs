using MELVATIA.Common.OwnedTypes;

namespace MELVATIA.Infrastructure.Dtos;

/// <summary>
/// Chart settings data transfer object.
/// </summary>
public class ChartSettingsDto : ChartSettings
{
}
