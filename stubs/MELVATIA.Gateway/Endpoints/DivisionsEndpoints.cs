// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Divisions pages.
/// </summary>
public static class DivisionsEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapDivisionsEndpoints(this WebApplication app)
    {
    }
}
