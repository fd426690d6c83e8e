namespace MELVATIA.Web.Client.Core.Services;

/// <summary>
/// The gateway calls of the authentication service (user accounts).
/// </summary>
public class AuthAuthorizedClient(HttpClient httpClient) : AuthorizedClientBase(httpClient)
{
}
