// Tient lieu du serveur de l'API Malice, que ce projet ne peut pas avoir : la session de l'utilisateur
// connecté et les paramètres du client (data/session.json), gardés en mémoire.
using System.Text.Json.Nodes;

namespace MaliceApi;

public class SessionStore
{
   #region État

   /// <summary>Verrou de l'état partagé (la session et ses sites).</summary>
   public readonly object Sync = new();

   private readonly JsonObject user;
   private readonly JsonObject apiParams;
   private bool open = true;

   public SessionStore(string dataDir)
   {
      JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "session.json")));
      user = data["user"].AsObject();
      apiParams = data["apiParams"].AsObject();
   }

   /// <summary>Les sites de l'utilisateur avec leurs paramètres monenfant.fr (à lire sous Sync).</summary>
   public JsonArray Sites => user["monEnfantSites"].AsArray();

   /// <summary>Un site de l'utilisateur (à lire sous Sync) ; 404 s'il est inconnu.</summary>
   public JsonObject Site(int siteId) =>
      Sites.OfType<JsonObject>().FirstOrDefault(s => (int)s["site"]["id"] == siteId)
      ?? throw new BadHttpRequestException($"Le site {siteId} est inconnu.", 404);

   #endregion

   #region Session

   public JsonNode User()
   {
      lock (Sync) return user.DeepClone();
   }

   public JsonNode ApiParams(string baseUrl)
   {
      lock (Sync)
      {
         JsonNode p = apiParams.DeepClone();
         p["custResourcesUrl"] = baseUrl + "/custresources";
         return p;
      }
   }

   public void Logout()
   {
      lock (Sync) open = false;
   }

   /// <summary>401 une fois la session terminée.</summary>
   public void CheckOpen()
   {
      if (!open) throw new BadHttpRequestException("Votre session est terminée : veuillez vous reconnecter.", 401);
   }

   #endregion
}
