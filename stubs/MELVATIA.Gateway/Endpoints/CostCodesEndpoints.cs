// Stand-in for the MELVATIA backend gateway, which cannot be had here.
namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the CostCodes pages.
/// </summary>
public static class CostCodesEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapCostCodesEndpoints(this WebApplication app)
    {
    }
}
