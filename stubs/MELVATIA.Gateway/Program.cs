// Stand-in for the MELVATIA backend gateway, which cannot be had here: serves the client's calls from the records of seed.json, kept in memory.
using MELVATIA.Gateway;

GatewayApp.Create(WebApplication.CreateBuilder(args), Path.Combine(AppContext.BaseDirectory, "seed.json")).Run();
