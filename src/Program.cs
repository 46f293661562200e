/*
 * Builds the WebAssembly host, loads client settings and the current user, and only then starts
 * rendering.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using pelroLin;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.Services.AddMaliceServices(builder.Configuration, builder.HostEnvironment.BaseAddress);

var host = builder.Build();
await host.Services.LoadSessionAsync();
await host.RunAsync();
