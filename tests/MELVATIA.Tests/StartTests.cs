/*
 * Starts a harness signed out and opens /divisions. The navigation history must pass through
 * authentication/login and end back on /divisions with the signed-in user's name shown. Log out
 * then shows the logged-out message and removes the name.
 */
using Bunit.TestDoubles;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace MELVATIA.Tests;

public class StartTests
{
    [Fact]
    public void AnonymousVisitorIsSentToSignInAndBackToThePage_AndLogOutSignsOut()
    {
        using var harness = new ClientHarness(signedIn: false);
        // History records the login redirect even though the final Uri is back on the requested
        // page.
        var navigation = (BunitNavigationManager)harness.Services.GetRequiredService<NavigationManager>();

        var app = harness.Open("/divisions");

        app.WaitForAssertion(() => Assert.Contains("Dana Builder", app.Markup));
        Assert.Contains(navigation.History, entry => entry.Uri.Contains("authentication/login"));
        Assert.EndsWith("/divisions", navigation.Uri);

        app.FindAll("button").Single(b => b.TextContent == "Log out").Click();
        app.WaitForAssertion(() => Assert.Contains("You were successfully logged out.", app.Markup));
        Assert.DoesNotContain("Dana Builder", app.Markup);
    }
}
