// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Dashboard pages.
/// </summary>
public static class DashboardEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapDashboardEndpoints(this WebApplication app)
    {
    }
}
