// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Company pages.
/// </summary>
public static class CompanyEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapCompanyEndpoints(this WebApplication app)
    {
    }
}
