namespace MELVATIA.Web.Client.Core.Services;

/// <summary>
/// The gateway calls of the authentication service (user accounts).
/// </summary>
public class AuthAuthorizedClient(HttpClient httpClient) : AuthorizedClientBase(httpClient)
{
    /// <summary>Sends the user a password reset e-mail; answers whether it was sent (false when the call fails).</summary>
    public Task<bool> SendPasswordResetEmail(int userId) => Post<bool>($"user/{userId}/passwordresetemail", null);
}
