using Blazored.LocalStorage;
using Blazored.Modal;
using Blazored.Toast;

using MELVATIA.SignIn;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using MELVATIA.Web.Common.UserIdentity;

namespace MELVATIA.Web.Client;

/// <summary>
/// Registers what the pages inject; the app and the tests call it.
/// </summary>
public static class ClientServices
{
    /// <summary>
    /// Registers the gateway clients on <c>GatewayUri</c> (or on the given HttpClient), toasts, local storage, modals,
    /// localization, one authorization policy per <see cref="PolicyCode"/> name (met by a Permission claim of that name) and the sign-in stand-in.
    /// </summary>
    public static IServiceCollection AddMELVATIAClient(this IServiceCollection services, IConfiguration configuration, HttpClient gatewayClient = null)
    {
        gatewayClient ??= new HttpClient { BaseAddress = new Uri(configuration["GatewayUri"]!) };
        services.AddScoped(_ => new CoreAuthorizedClient(gatewayClient));
        services.AddScoped(_ => new AuthAuthorizedClient(gatewayClient));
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
