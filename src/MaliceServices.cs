using AmiLite;
using MaliceLite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using wMalice_Code;

namespace pelroLin;

/// <summary>
/// Les services de l'application et leur chargement au démarrage (Program.cs ; les tests s'en servent aussi).
/// </summary>
public static class MaliceServices
{
   /// <summary>Enregistre les services ; les recherches d'adresses vont à l'adresse du réglage AddressApiUrl.</summary>
   public static void AddMaliceServices(this IServiceCollection services, IConfiguration config, string baseAddress)
   {
      services.AddScoped(sp => new HttpClient(new AddressApiHandler(config["AddressApiUrl"]) { InnerHandler = new HttpClientHandler() })
      {
         BaseAddress = new Uri(baseAddress)
      });
      services.AddScoped<IClientToApi, ClientToApi>();
      services.AddScoped<ClientToApiUser>();
      services.AddScoped<IClientToApiUser>(sp => sp.GetRequiredService<ClientToApiUser>());
      services.AddScoped<IwMaliceMemoryService, wMaliceMemoryService>();
      services.AddScoped<MonEnfant_FormViewBag>();
   }

   /// <summary>Lit les paramètres du client et l'utilisateur avant le premier affichage.</summary>
   public static async Task LoadSessionAsync(this IServiceProvider services)
   {
      await services.GetRequiredService<IwMaliceMemoryService>().ApiParamsGetAsync();
      await services.GetRequiredService<IClientToApiUser>().UserGetAsync();
   }
}
