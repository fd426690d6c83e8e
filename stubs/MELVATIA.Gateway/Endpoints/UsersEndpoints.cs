// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Users pages.
/// </summary>
public static class UsersEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapUsersEndpoints(this WebApplication app)
    {
    }
}
