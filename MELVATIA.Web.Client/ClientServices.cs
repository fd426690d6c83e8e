using Blazored.LocalStorage;
using Blazored.Modal;
using Blazored.Toast;

using MELVATIA.SignIn;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using MELVATIA.Web.Common.UserIdentity;

using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace MELVATIA.Web.Client;

/// <summary>
/// Registers what the pages inject; the app and the tests call it.
/// </summary>
public static class ClientServices
{
    /// <summary>
    /// Registers the gateway clients on <c>GatewayUri</c> (sent through the given handler, or the browser's), whose calls carry the signed-in
    /// user's access token (<see cref="AuthorizationMessageHandler"/>), toasts, local storage, modals,
    /// localization, one authorization policy per <see cref="PolicyCode"/> name (met by a Permission claim of that name) and the sign-in stand-in.
    /// </summary>
    public static IServiceCollection AddMELVATIAClient(this IServiceCollection services, IConfiguration configuration, HttpMessageHandler gatewayHandler = null)
    {
        var gatewayUri = configuration["GatewayUri"]!;
        HttpClient GatewayClient(IServiceProvider provider)
        {
            var handler = provider.GetRequiredService<AuthorizationMessageHandler>().ConfigureHandler([gatewayUri]);
            handler.InnerHandler = gatewayHandler ?? new HttpClientHandler();
            return new HttpClient(handler) { BaseAddress = new Uri(gatewayUri) };
        }

        services.AddScoped(provider => new CoreAuthorizedClient(GatewayClient(provider)));
        services.AddScoped(provider => new AuthAuthorizedClient(GatewayClient(provider)));
        services.AddBlazoredToast();
        services.AddBlazoredLocalStorage();
        services.AddBlazoredModal();
        services.AddLocalization();
        services.AddSignInStandIn();
        services.AddAuthorizationCore(options =>
        {
            foreach (var policy in PolicyCode.All)
            {
                options.AddPolicy(policy, p => p.RequireClaim(UserClaimBuilder.PermissionClaim, policy));
            }
        });
        return services;
    }
}
