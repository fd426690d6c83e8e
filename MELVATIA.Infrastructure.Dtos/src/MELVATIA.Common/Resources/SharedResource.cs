using System.Resources;

namespace MELVATIA.Common.Resources;

/// <summary>
/// Marks the shared string resources (SharedResource.resx) that the pages look up through <c>IStringLocalizer&lt;SharedResource&gt;</c>.
/// </summary>
public class SharedResource
{
    /// <summary>
    /// GetString returns null for a key that is missing from the resources, so ChangeLog can be
    /// null.
    /// </summary>
    private static readonly ResourceManager resourceManager = new(typeof(SharedResource));

    /// <summary>
    /// The localized name of the change log.
    /// </summary>
    public static string ChangeLog => resourceManager.GetString(nameof(ChangeLog));
}
