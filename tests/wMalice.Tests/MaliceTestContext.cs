using Bunit;
using MaliceApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using pelroLin;
using Xunit;

namespace wMalice.Tests;

/// <summary>
/// Un contexte bUnit avec les services de l'application, enregistrés par MaliceServices comme dans Program.cs, reliés au serveur de remplacement lancé sur un port local.
/// </summary>
public abstract class MaliceTestContext : BunitContext, IAsyncLifetime
{
   protected WebApplication Server;
   protected string ServerUrl;

   /// <summary>Le premier appel au serveur local peut dépasser la seconde d'attente par défaut sur une machine chargée.</summary>
   static MaliceTestContext() => DefaultWaitTimeout = TimeSpan.FromSeconds(10);

   public async Task InitializeAsync()
   {
      // Port 0 lets the system pick a free port, so several test classes can run their own server
      // at once.
      Server = MaliceApiServer.Create("http://127.0.0.1:0", DataDir);
      await Server.StartAsync();
      // The actual address is known only once the server has started.
      ServerUrl = Server.Urls.First();
      var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
      {
         ["ApiUrl"] = ServerUrl,
         ["AddressApiUrl"] = ServerUrl + "/",
      }).Build();
      Services.AddSingleton<IConfiguration>(config);
      Services.AddMaliceServices(config, ServerUrl);
      // Unconfigured JS calls return defaults instead of throwing. Tests set up only the calls
      // whose result they use, and can still verify the others.
      JSInterop.Mode = JSRuntimeMode.Loose;
      // Runs after the services are registered but before the session is loaded, so a subclass can
      // change what that load sees.
      await BeforeStartAsync();
      await Services.LoadSessionAsync();
   }

   /// <summary>Clique le bouton de ce texte, trouvé et cliqué d'un seul pas (aucun rendu entre les deux).</summary>
   protected static void ClickButton<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
      cut.InvokeAsync(() => cut.FindAll("button").First(b => b.TextContent.Trim() == text).Click()).Wait();

   /// <summary>Le dossier des données du serveur local ; null : celui du serveur.</summary>
   protected virtual string DataDir => null;

   /// <summary>Ce qui se passe sur le serveur avant le démarrage de l'application.</summary>
   protected virtual Task BeforeStartAsync() => Task.CompletedTask;

   async Task IAsyncLifetime.DisposeAsync()
   {
      // The bUnit context is disposed first, so that components stop calling the server before it
      // shuts down.
      await DisposeAsync();
      await Server.DisposeAsync();
   }
}
