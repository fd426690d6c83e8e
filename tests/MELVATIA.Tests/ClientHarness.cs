using AngleSharp.Dom;

using MELVATIA.Gateway;
using MELVATIA.Web.Client;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace MELVATIA.Tests;

/// <summary>
/// The client as the app registers it, talking to the gateway stand-in hosted in-process on its seed records,
/// with the user of the app's appsettings signed in through the sign-in stand-in (or nobody).
/// </summary>
public sealed class ClientHarness : BunitContext
{
    /// <summary>
    /// How long a test waits for the page to show what it expects.
    /// </summary>
    public static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private readonly WebApplication gateway;

    public ClientHarness(bool signedIn = true)
    {
        // bUnit's own waits get 15 seconds; tests pass Wait (10 seconds) where they want the
        // shorter limit.
        DefaultWaitTimeout = TimeSpan.FromSeconds(15);
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseTestServer();
        gateway = GatewayApp.Create(builder, Path.Combine(AppContext.BaseDirectory, "seed.json"));
        // The gateway is started synchronously because a constructor cannot await. The client
        // reaches it only through the test server handler below.
        gateway.StartAsync().GetAwaiter().GetResult();

        var configuration = new ConfigurationBuilder().AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json")).Build();
        // bUnit's placeholder services are removed so that none of them answers for a service the
        // client registers.
        foreach (var placeholder in Services.Where(d => d.ImplementationType?.Name.StartsWith("Placeholder") == true).ToList())
        {
            Services.Remove(placeholder);
        }

        Services.AddSingleton<IConfiguration>(configuration);
        Services.AddMELVATIAClient(configuration, gateway.GetTestServer().CreateHandler());
        JSInterop.Mode = JSRuntimeMode.Loose;
        // Loose mode lets other JS calls return defaults. A null value for this key means nobody
        // is signed in.
        JSInterop.Setup<string>("sessionStorage.getItem", "MELVATIA.SignIn").SetResult(signedIn ? "1" : null);
    }

    /// <summary>
    /// The gateway stand-in's records.
    /// </summary>
    public GatewayData Data => gateway.Services.GetRequiredService<GatewayData>();

    /// <summary>
    /// Opens the address in the app, as a user would.
    /// </summary>
    public IRenderedComponent<App> Open(string uri)
    {
        // Navigating before the render makes the router start on this address.
        Services.GetRequiredService<NavigationManager>().NavigateTo(uri);
        return Render<App>();
    }

    /// <summary>
    /// Opens the address in the app and waits for its form.
    /// </summary>
    public IRenderedComponent<App> OpenForm(string uri)
    {
        var cut = Open(uri);
        cut.WaitForElement("form", Wait);
        return cut;
    }

    /// <summary>
    /// The form control of the label with this text (a required field's star aside).
    /// </summary>
    public static IElement Field(IRenderedComponent<App> cut, string label) =>
        cut.Find($"#{cut.FindAll("label").First(l => l.TextContent.TrimEnd(' ', '*') == label).GetAttribute("for")}");

    protected override void Dispose(bool disposing)
    {
        // The gateway is stopped before bUnit disposes the client's services.
        gateway.DisposeAsync().AsTask().GetAwaiter().GetResult();
        base.Dispose(disposing);
    }
}
