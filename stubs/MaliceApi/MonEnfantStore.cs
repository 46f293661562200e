// Tient lieu de monenfant.fr, que ce projet ne peut pas avoir : les comptes et leurs structures,
// la capacité de chaque site (data/monenfant.json), et les disponibilités calculées puis « transmises ».
using System.Globalization;
using System.Text.Json.Nodes;

namespace MaliceApi;

public class MonEnfantStore
{
   private readonly SessionStore session;
   private readonly JsonArray accounts;
   private readonly JsonArray capacities;
   private readonly Dictionary<int, JsonArray> transmitted = new();

   public MonEnfantStore(string dataDir, SessionStore session)
   {
      this.session = session;
      JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "monenfant.json")));
      accounts = data["accounts"].AsArray();
      capacities = data["sites"].AsArray();
   }

   #region Compte et paramètres

   public JsonNode Structures(string login, string password) =>
      Account(login, password)?["structures"].DeepClone() ?? new JsonArray();

   public JsonNode SetStructure(int siteId, string structId, string login, string password)
   {
      lock (session.Sync)
      {
         JsonObject site = session.Site(siteId);
         JsonObject account = Account(login, password)
            ?? throw new BadHttpRequestException("Identifiant ou mot de passe monenfant.fr incorrect.", 400);
         if (!account["structures"].AsArray().Any(s => (string)s["id"] == structId))
            throw new BadHttpRequestException("Cette structure n'appartient pas à ce compte monenfant.fr.", 400);
         if (site["params"] is not JsonObject p)
            site["params"] = p = new JsonObject { ["login"] = null, ["structId"] = null, ["monEnfantMode"] = 0, ["monEnfantAMValues"] = "0;0;0;0;0;0;0", ["monEnfantPMValues"] = "0;0;0;0;0;0;0" };
         p["login"] = login;
         p["structId"] = structId;
         return session.Sites.DeepClone();
      }
   }

   public JsonNode SetParams(int siteId, int mode, int[] am, int[] pm)
   {
      lock (session.Sync)
      {
         JsonObject site = session.Site(siteId);
         if (site["params"] is not JsonObject p || string.IsNullOrEmpty((string)p["login"]))
            throw new BadHttpRequestException("Renseignez d'abord les identifiants monenfant.fr de ce site.", 400);
         if (mode is < 0 or > 2 || am?.Length != 7 || pm?.Length != 7 || am.Concat(pm).Any(v => v < (mode == 2 ? -4 : 0) || v > 4))
            throw new BadHttpRequestException("Paramètres invalides : un mode (0 à 2) et 7 valeurs matin et après-midi.", 400);
         p["monEnfantMode"] = mode;
         p["monEnfantAMValues"] = string.Join(";", am);
         p["monEnfantPMValues"] = string.Join(";", pm);
         return session.Sites.DeepClone();
      }
   }

   private JsonObject Account(string login, string password) =>
      accounts.OfType<JsonObject>().FirstOrDefault(a =>
         string.Equals((string)a["login"], login, StringComparison.OrdinalIgnoreCase) && (string)a["password"] == password);

   #endregion

   #region Disponibilités

   public JsonNode Dispos(int siteId)
   {
      lock (session.Sync)
         return session.Site(siteId) != null && transmitted.TryGetValue(siteId, out JsonArray list) ? list.DeepClone() : new JsonArray();
   }

   /// <summary>Calcule les places de j+3 à j+30 selon le mode du site, les garde comme dernière transmission.</summary>
   public JsonNode Transmit(int siteId)
   {
      lock (session.Sync)
      {
         JsonNode p = session.Site(siteId)["params"];
         if (string.IsNullOrEmpty((string)p?["structId"]))
            throw new BadHttpRequestException("Aucune structure monenfant.fr n'est associée à ce site.", 400);
         int mode = (int)p["monEnfantMode"];
         int[] am = Values(p["monEnfantAMValues"]), pm = Values(p["monEnfantPMValues"]);
         JsonNode cap = capacities.FirstOrDefault(c => (int)c["siteId"] == siteId);
         int agrement = (int?)cap?["agrement"] ?? 0;
         DateTime now = DateTime.Now;
         JsonArray list = new();
         for (int i = 3; i <= 30; i++)
         {
            DateTime date = now.Date.AddDays(i);
            int d = ((int)date.DayOfWeek + 6) % 7; // lundi = 0
            int Places(int[] values, string booked) => mode switch
            {
               1 => values[d],
               2 => Math.Max(0, agrement - ((int?)cap?[booked]?[d] ?? 0) + values[d]),
               _ => 0
            };
            list.Add(new JsonObject
            {
               ["date"] = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
               ["matin"] = new JsonObject { ["sansTrancheAge"] = Places(am, "bookedAM") },
               ["apresMidi"] = new JsonObject { ["sansTrancheAge"] = Places(pm, "bookedPM") },
               ["dateModification"] = now.ToString("s", CultureInfo.InvariantCulture)
            });
         }
         transmitted[siteId] = list;
         return list.DeepClone();
      }
   }

   private static int[] Values(JsonNode joined) =>
      ((string)joined ?? "").Split(';').Select(v => int.TryParse(v, out int n) ? n : 0).Concat(new int[7]).Take(7).ToArray();

   #endregion
}
