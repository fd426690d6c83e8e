// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the ProjectOverview pages.
/// </summary>
public static class ProjectOverviewEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapProjectOverviewEndpoints(this WebApplication app)
    {
    }
}
