// Stand-in for MELVATIA's sign-in service (an OIDC provider), which cannot be had here: it signs in
// the one user that the app's configuration names, keeps the sign-in for the browser session, and issues the signed-in user's
// access token, which the gateway stand-in reads.
using System.Security.Claims;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace MELVATIA.SignIn;

/// <summary>
/// Signs the configured user in and out for <c>RemoteAuthenticatorView</c>, tells the app who is signed in, and gives
/// <see cref="AuthorizationMessageHandler"/> the signed-in user's access token.
/// </summary>
public class SignInStandIn(IJSRuntime jsRuntime, IConfiguration configuration, NavigationManager navigation) : AuthenticationStateProvider, IRemoteAuthenticationService<RemoteAuthenticationState>, IAccessTokenProvider
{
    private const string StorageKey = "MELVATIA.SignIn";

    private static readonly ClaimsPrincipal Anonymous = new(new ClaimsIdentity());

    private ClaimsPrincipal? user;

    /// <inheritdoc />
    public override async Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        user ??= await jsRuntime.InvokeAsync<string?>("sessionStorage.getItem", StorageKey) == "1" ? ConfiguredUser() : Anonymous;
        return new AuthenticationState(user);
    }

    /// <inheritdoc />
    public async Task<RemoteAuthenticationResult<RemoteAuthenticationState>> SignInAsync(RemoteAuthenticationContext<RemoteAuthenticationState> context)
    {
        // Signs the configured user in at once, without leaving the app, unlike the library's
        // RemoteAuthenticationService, which sends the browser to the OIDC provider and sets the
        // user only when the provider's callback is completed.
        await jsRuntime.InvokeVoidAsync("sessionStorage.setItem", StorageKey, "1");
        return Changed(ConfiguredUser(), context, null);
    }

    /// <inheritdoc />
    public async Task<RemoteAuthenticationResult<RemoteAuthenticationState>> SignOutAsync(RemoteAuthenticationContext<RemoteAuthenticationState> context)
    {
        await jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", StorageKey);
        return Changed(Anonymous, context, navigation.ToAbsoluteUri("authentication/logged-out").ToString());
    }

    /// <inheritdoc />
    public Task<RemoteAuthenticationResult<RemoteAuthenticationState>> CompleteSignInAsync(RemoteAuthenticationContext<RemoteAuthenticationState> context) =>
        Task.FromResult(new RemoteAuthenticationResult<RemoteAuthenticationState> { Status = RemoteAuthenticationStatus.OperationCompleted });

    /// <inheritdoc />
    public Task<RemoteAuthenticationResult<RemoteAuthenticationState>> CompleteSignOutAsync(RemoteAuthenticationContext<RemoteAuthenticationState> context) =>
        Task.FromResult(new RemoteAuthenticationResult<RemoteAuthenticationState> { Status = RemoteAuthenticationStatus.OperationCompleted });

    /// <inheritdoc />
    public ValueTask<AccessTokenResult> RequestAccessToken() => RequestAccessToken(new AccessTokenRequestOptions());

    /// <summary>
    /// The stand-in's access token is the signed-in user's id, kept for the browser session; with nobody signed in, the user must sign in first.
    /// </summary>
    public async ValueTask<AccessTokenResult> RequestAccessToken(AccessTokenRequestOptions options) =>
        (await GetAuthenticationStateAsync()).User.FindFirst("UserId") is { } userId
            ? new AccessTokenResult(AccessTokenResultStatus.Success, new AccessToken { Value = userId.Value, Expires = DateTimeOffset.MaxValue, GrantedScopes = [] }, null, null)
            : new AccessTokenResult(AccessTokenResultStatus.RequiresRedirect, null!, "authentication/login", null);

    /// <summary>
    /// Like the real provider, returns to the app with a full page load, so that the whole app starts again with the new user.
    /// </summary>
    private RemoteAuthenticationResult<RemoteAuthenticationState> Changed(ClaimsPrincipal principal, RemoteAuthenticationContext<RemoteAuthenticationState> context, string? returnUrl)
    {
        user = principal;
        NotifyAuthenticationStateChanged(Task.FromResult(new AuthenticationState(principal)));
        navigation.NavigateTo(returnUrl ?? context.InteractiveRequest?.ReturnUrl ?? context.State?.ReturnUrl ?? navigation.BaseUri, forceLoad: true);
        return new RemoteAuthenticationResult<RemoteAuthenticationState> { Status = RemoteAuthenticationStatus.Redirect };
    }

    /// <summary>
    /// The user of the "SignIn" configuration section: UserId, FirstName, LastName, CompanyId, CompanySettingsData (JSON) and one Permission claim per entry of Permissions.
    /// </summary>
    private ClaimsPrincipal ConfiguredUser()
    {
        var section = configuration.GetSection("SignIn");
        var claims = new List<Claim> { new(ClaimTypes.Name, $"{section["FirstName"]} {section["LastName"]}") };
        claims.AddRange(new[] { "UserId", "FirstName", "LastName", "CompanyId", "CompanySettingsData" }
            .Where(name => section[name] is not null)
            .Select(name => new Claim(name, section[name]!)));
        claims.AddRange(section.GetSection("Permissions").GetChildren().Select(permission => new Claim("Permission", permission.Value!)));
        return new ClaimsPrincipal(new ClaimsIdentity(claims, "MELVATIA.SignIn"));
    }
}

/// <summary>
/// Registers the sign-in stand-in in place of the OIDC provider.
/// </summary>
public static class SignInStandInServiceCollectionExtensions
{
    /// <summary>
    /// Registers <see cref="SignInStandIn"/> as the authentication state provider, the remote authentication service and the access token provider.
    /// </summary>
    public static IServiceCollection AddSignInStandIn(this IServiceCollection services)
    {
        services.AddRemoteAuthentication<RemoteAuthenticationState, RemoteUserAccount, object>();
        services.AddScoped<SignInStandIn>();
        services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<SignInStandIn>());
        services.AddScoped<IRemoteAuthenticationService<RemoteAuthenticationState>>(sp => sp.GetRequiredService<SignInStandIn>());
        services.AddScoped<IAccessTokenProvider>(sp => sp.GetRequiredService<SignInStandIn>());
        return services;
    }
}
