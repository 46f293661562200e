using AmiLite;
using MaliceLite;
using wPostGet_Manager.MonEnfantJson;

namespace wMalice_Code;

/// <summary>
/// Les données de l'écran monenfant.fr : les sites de l'utilisateur et leurs paramètres.
/// Les méthodes synchrones modifient la copie gardée ici, la renvoient et transmettent la modification à l'API.
/// </summary>
public class MonEnfant_FormViewBag
{
   private readonly IClientToApi Api;
   private readonly IClientToApiUser wUser;
   private MonEnfant_SiteAndParams_Json[] Sites;
   /// <summary>
   /// Tail of the send chain. It starts completed so that the first change goes out at once.
   /// </summary>
   private Task Pending = Task.CompletedTask;

   public MonEnfant_FormViewBag(IClientToApi api, IClientToApiUser user)
   {
      Api = api;
      wUser = user;
   }

   /// <summary>Les sites de l'utilisateur (lu au démarrage de l'application) ; aucun sans session, sans attendre l'API.</summary>
   public MonEnfant_SiteAndParams_Json[] GetSites()
   {
      var user = wUser.UserGetAsync();
      // The first result is kept, an empty one included. The user task is never awaited here.
      return Sites ??= user.IsCompletedSuccessfully ? user.Result?.MonEnfantSites ?? [] : [];
   }

   public async Task<DisponibiliteDto[]> GetMonEnfantDispos(int siteId)
   {
      // Waits for queued changes so that the API reads the parameters set just before.
      await Pending;
      return (await Api.Get<DisponibiliteDto[]>(ClientToApi.Area.OwnerService, $"dispos?site={siteId}", "monenfant", true)).ObjectResult;
   }

   public async Task<InfosStructureDto[]> GetStructures(string login, string password)
   {
      var apiResult = await Api.Post<InfosStructureDto[]>(ClientToApi.Area.OwnerService, "structures", "monenfant", new { login, password }, true);
      return apiResult.ObjectResult;
   }

   public MonEnfant_SiteAndParams_Json[] SetMonEnfantStructure(string structId, int siteId, string login, string password)
   {
      var site = SiteParams(siteId);
      site.Params.Login = login;
      site.Params.StructId = structId;
      Send("setstructure", new { siteId, structId, login, password });
      return Sites;
   }

   public MonEnfant_SiteAndParams_Json[] SetMonEnfantParams(int siteId, MonEnfant_Mode mode, int[] am, int[] pm)
   {
      var site = SiteParams(siteId);
      site.Params.MonEnfantMode = mode;
      // Stored as one string, so { 2, 2, 0 } becomes 2;2;0.
      site.Params.MonEnfantAMValues = string.Join(";", am);
      site.Params.MonEnfantPMValues = string.Join(";", pm);
      Send("setparams", new { siteId, mode, am, pm });
      return Sites;
   }

   public async Task<DisponibiliteDto[]> SetMonEnfantDispos(int siteId)
   {
      await Pending;
      return (await Api.Post<DisponibiliteDto[]>(ClientToApi.Area.OwnerService, $"transmit?site={siteId}", "monenfant", null, true)).ObjectResult;
   }

   private MonEnfant_SiteAndParams_Json SiteParams(int siteId)
   {
      // First throws when the user has no site with this id.
      var site = GetSites().First(s => s.Site.Id == siteId);
      site.Params ??= new MonEnfant_Params_Json { MonEnfantAMValues = "0;0;0;0;0;0;0", MonEnfantPMValues = "0;0;0;0;0;0;0" };
      return site;
   }

   /// <summary>Transmet la modification à l'API ; les appels suivants l'attendent, une erreur s'affiche dans la modale globale.</summary>
   private void Send(string action, object data)
   {
      // Each send waits for the one before, so the API gets the changes in call order.
      Pending = SendAsync(Pending, action, data);
   }

   private async Task SendAsync(Task previous, string action, object data)
   {
      await previous;
      // The site list sent back only feeds the error popup; Sites keeps the local copy.
      Api.ShowPopupError(await Api.Post<MonEnfant_SiteAndParams_Json[]>(ClientToApi.Area.OwnerService, action, "monenfant", data, true));
   }
}
