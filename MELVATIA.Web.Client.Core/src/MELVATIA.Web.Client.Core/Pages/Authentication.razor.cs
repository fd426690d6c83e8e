/*
 * Renders the login and logout page by hosting RemoteAuthenticatorView. It passes the route's
 * action and one render fragment for each authentication state. Busy states show a BusyIndicator
 * with a message, and result states show fixed HTML. The tree is built in code rather than Razor
 * markup.
 */
using MELVATIA.Web.Client.Common.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace MELVATIA.Web.Client.Core.Pages;

/// <summary>
/// App Login/Logout Authentication Page.
/// </summary>
[AllowAnonymous]
[Authorize]
[Route("/authentication/{action}")]
public class Authentication : ComponentBase
{
    /// <summary>
    /// Authentication action.
    /// </summary>
    [Parameter] public string? Action { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diffing can match attributes across renders.
    /// Attribute names are strings, so they must match RemoteAuthenticatorView's parameter names
    /// exactly.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<RemoteAuthenticatorView>(0);
        // Action comes from the {action} route segment and selects which of the fragments below is
        // shown.
        builder.AddAttribute(1, "Action", Action);
        builder.AddAttribute(2, "LoggingIn", BusyFragment("Working"));
        builder.AddAttribute(3, "CompletingLoggingIn", BusyFragment("Working"));
        // This state takes a string-parameterized fragment, so MessageFragment adapts the fixed
        // markup to that shape.
        builder.AddAttribute(4, "LogInFailed", MessageFragment("<span>Sorry, your login failed. Please try again or contact support.</span>"));
        builder.AddAttribute(5, "LogOut", BusyFragment("Working"));
        builder.AddAttribute(6, "CompletingLogOut", BusyFragment("Working"));
        builder.AddAttribute(7, "LogOutFailed", MessageFragment("<span>Sorry, log out operation failed. Please try again or contact support.</span>"));
        builder.AddAttribute(8, "LogOutSucceeded", MarkupFragment("<span>You were successfully logged out.</span>"));
        builder.AddAttribute(9, "UserProfile", BusyFragment("Retreving Profile"));
        builder.AddAttribute(10, "Registering", MarkupFragment("<span>Registering account...</span>"));
        builder.CloseComponent();
    }

    private static RenderFragment BusyFragment(string message) => fragmentBuilder =>
    {
        fragmentBuilder.OpenComponent<BusyIndicator>(0);
        fragmentBuilder.AddAttribute(1, "Message", message);
        fragmentBuilder.CloseComponent();
    };

    private static RenderFragment MarkupFragment(string markup) => fragmentBuilder =>
    {
        // AddMarkupContent inserts the string as raw HTML rather than escaped text.
        fragmentBuilder.AddMarkupContent(0, markup);
    };

    /// <summary>
    /// The string argument supplied at render time is discarded, and the same fixed markup is
    /// rendered each time.
    /// </summary>
    private static RenderFragment<string> MessageFragment(string markup) => _ => MarkupFragment(markup);
}
