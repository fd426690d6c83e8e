/*
 * Boots the WebAssembly client: mounts its root components, registers the client services, then
 * runs the host.
 */
using MELVATIA.Web.Client;

using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");
// Without a handler argument, gateway calls go through a new HttpClientHandler.
builder.Services.AddMELVATIAClient(builder.Configuration);

await builder.Build().RunAsync();
