// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the WorkTypes pages.
/// </summary>
public static class WorkTypesEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapWorkTypesEndpoints(this WebApplication app)
    {
    }
}
