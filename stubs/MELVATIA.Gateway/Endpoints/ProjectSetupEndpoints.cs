// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the ProjectSetup pages.
/// </summary>
public static class ProjectSetupEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapProjectSetupEndpoints(this WebApplication app)
    {
    }
}
