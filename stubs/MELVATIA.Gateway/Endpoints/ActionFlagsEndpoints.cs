// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the ActionFlags pages.
/// </summary>
public static class ActionFlagsEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapActionFlagsEndpoints(this WebApplication app)
    {
    }
}
