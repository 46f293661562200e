using AmiLite;
using MaliceLite;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using pelroLin;
using wMalice_Code;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");

builder.Services.AddScoped(sp => new HttpClient(new AddressApiHandler(builder.Configuration["AddressApiUrl"]) { InnerHandler = new HttpClientHandler() })
{
   BaseAddress = new Uri(builder.HostEnvironment.BaseAddress)
});
builder.Services.AddScoped<IClientToApi, ClientToApi>();
builder.Services.AddScoped<ClientToApiUser>();
builder.Services.AddScoped<IClientToApiUser>(sp => sp.GetRequiredService<ClientToApiUser>());
builder.Services.AddScoped<IwMaliceMemoryService, wMaliceMemoryService>();
builder.Services.AddScoped<MonEnfant_FormViewBag>();

var host = builder.Build();
await host.Services.GetRequiredService<IwMaliceMemoryService>().ApiParamsGetAsync();
await host.Services.GetRequiredService<IClientToApiUser>().UserGetAsync();
await host.RunAsync();
