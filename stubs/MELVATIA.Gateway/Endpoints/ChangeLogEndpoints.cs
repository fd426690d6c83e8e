// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the ChangeLog pages.
/// </summary>
public static class ChangeLogEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapChangeLogEndpoints(this WebApplication app)
    {
    }
}
