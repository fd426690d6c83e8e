namespace MELVATIA.Common.Resources;

/// <summary>
/// Marks the shared string resources (SharedResource.resx) that the pages look up through <c>IStringLocalizer&lt;SharedResource&gt;</c>.
/// </summary>
public class SharedResource
{
}
