namespace MELVATIA.Web.Client.Core.Services;

/// <summary>
/// The gateway calls of the core pages: one method per call, answering the page's DTO, or null when the call fails.
/// </summary>
public partial class CoreAuthorizedClient(HttpClient httpClient) : AuthorizedClientBase(httpClient)
{
}
