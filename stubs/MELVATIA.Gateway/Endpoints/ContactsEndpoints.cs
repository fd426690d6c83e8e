// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Contacts pages.
/// </summary>
public static class ContactsEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapContactsEndpoints(this WebApplication app)
    {
    }
}
