// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Sellemex pages.
/// </summary>
public static class SellemexEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapSellemexEndpoints(this WebApplication app)
    {
    }
}
