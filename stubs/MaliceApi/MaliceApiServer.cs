// Tient lieu des serveurs que ce projet ne peut pas avoir (le serveur de l'API Malice, monenfant.fr, api-adresse.data.gouv.fr) :
// un serveur minimal sur 127.0.0.1, ses données dans data/, son état en mémoire (neuf à chaque Create).
using Microsoft.Extensions.FileProviders;

namespace MaliceApi;

public static class MaliceApiServer
{
   public record LoginBody(string Login, string Password);

   public record StructureBody(int SiteId, string StructId, string Login, string Password);

   public record ParamsBody(int SiteId, int Mode, int[] Am, int[] Pm);

   /// <summary>Construit le serveur (à lancer par Run ou StartAsync ; l'adresse réelle est dans app.Urls).</summary>
   public static WebApplication Create(string url, string dataDir = null)
   {
      dataDir ??= Path.Combine(Path.GetDirectoryName(typeof(MaliceApiServer).Assembly.Location), "data");
      WebApplicationBuilder builder = WebApplication.CreateBuilder();
      builder.WebHost.UseUrls($"http://127.0.0.1:{new Uri(url).Port}");
      builder.Services.AddCors(o => o.AddDefaultPolicy(p => p.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod()));
      WebApplication app = builder.Build();
      app.UseCors();

      // Les erreurs des stores : un message en français, en texte, que le client affiche
      app.Use(async (ctx, next) =>
      {
         try { await next(ctx); }
         catch (BadHttpRequestException e) when (!ctx.Response.HasStarted)
         {
            ctx.Response.StatusCode = e.StatusCode;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            await ctx.Response.WriteAsync(e.Message);
         }
      });

      string custResources = Path.Combine(dataDir, "custresources");
      if (Directory.Exists(custResources))
         app.UseStaticFiles(new StaticFileOptions { RequestPath = "/custresources", FileProvider = new PhysicalFileProvider(custResources) });

      SessionStore session = new(dataDir);
      // Une fois la session terminée, chaque appel à l'API Malice répond 401
      RouteGroupBuilder area0 = app.MapGroup("/Area0_TechAndLite"), ownerService = app.MapGroup("/OwnerService");
      foreach (RouteGroupBuilder area in new[] { area0, ownerService })
         area.AddEndpointFilter((ctx, next) => { session.CheckOpen(); return next(ctx); });
      MapLogin(area0.MapGroup("/login"), session);
      MapMonEnfant(ownerService.MapGroup("/monenfant"), new MonEnfantStore(dataDir, session));
      MapHoliday(ownerService.MapGroup("/holiday"), new HolidayStore(dataDir));
      AddressStore addresses = new(dataDir);
      // Each feature here has only a type and properties (a copy of the stored entry plus label
      // and score). api-adresse.data.gouv.fr also gives each feature a Point geometry with its
      // coordinates.
      app.MapGet("/search", (string q, int? limit, string type) => addresses.Search(q, limit ?? 5, type));
      return app;
   }

   #region Area0_TechAndLite

   private static void MapLogin(RouteGroupBuilder login, SessionStore session)
   {
      login.MapGet("/user", () => session.User());
      login.MapGet("/apiparams", (HttpRequest r) => session.ApiParams($"{r.Scheme}://{r.Host}"));
      login.MapGet("/logout", () =>
      {
         session.Logout();
         return new { str = "ok" };
      });
   }

   #endregion

   #region OwnerService

   private static void MapMonEnfant(RouteGroupBuilder monEnfant, MonEnfantStore store)
   {
      monEnfant.MapPost("/structures", (LoginBody b) => store.Structures(b.Login, b.Password));
      monEnfant.MapPost("/setstructure", (StructureBody b) => store.SetStructure(b.SiteId, b.StructId, b.Login, b.Password));
      monEnfant.MapPost("/setparams", (ParamsBody b) => store.SetParams(b.SiteId, b.Mode, b.Am, b.Pm));
      monEnfant.MapGet("/dispos", (int site) => store.Dispos(site));
      monEnfant.MapPost("/transmit", (int site) => store.Transmit(site));
   }

   private static void MapHoliday(RouteGroupBuilder holiday, HolidayStore store)
   {
      holiday.MapGet("/holidayadjustactivities__getsites", () => store.Sites());
      holiday.MapGet("/holidayadjustactivities__getlist", (string begindate, string enddate, int site) => store.List(begindate, enddate, site));
      holiday.MapPost("/holiday_adjustactivities_adjust", (string begindate, string enddate, int site, HolidayStore.ChangeBody[] changes) =>
         store.Adjust(begindate, enddate, site, changes));
   }

   #endregion
}
