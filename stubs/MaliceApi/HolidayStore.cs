// Tient lieu du serveur de l'API Malice, que ce projet ne peut pas avoir : les sites du responsable et les modifications
// d'activités des vacances encore à répercuter sur les réservations (data/holiday.json), gardées en mémoire.
using System.Globalization;
using System.Text.Json.Nodes;

namespace MaliceApi;

public class HolidayStore
{
   public record ChangeBody(int Id, string DescriptionStr);

   private readonly JsonArray sites;
   private readonly JsonArray changes;

   public HolidayStore(string dataDir)
   {
      JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "holiday.json")));
      sites = data["sites"].AsArray();
      changes = data["changes"].AsArray();
   }

   public JsonNode Sites()
   {
      lock (changes) return sites.DeepClone();
   }

   /// <summary>Les modifications en attente du site entre les deux dates (yyyyMMdd), dans l'ordre des dates.</summary>
   public JsonArray List(string beginDate, string endDate, int siteId)
   {
      lock (changes) return Pending(Period(beginDate, endDate, siteId));
   }

   /// <summary>Répercute les modifications envoyées (celles du site et de la période) ; renvoie celles qui restent.</summary>
   public JsonArray Adjust(string beginDate, string endDate, int siteId, ChangeBody[] posted)
   {
      lock (changes)
      {
         Func<JsonNode, bool> inPeriod = Period(beginDate, endDate, siteId);
         HashSet<int> ids = (posted ?? []).Select(c => c.Id).ToHashSet();
         foreach (JsonNode change in changes.Where(c => ids.Contains((int)c["id"]) && inPeriod(c)).ToList())
            changes.Remove(change);
         return Pending(inPeriod);
      }
   }

   private JsonArray Pending(Func<JsonNode, bool> inPeriod) =>
      new(changes.Where(inPeriod)
         .OrderBy(c => (string)c["date"])
         .Select(c => (JsonNode)new JsonObject
         {
            ["id"] = (int)c["id"],
            ["descriptionStr"] = $"{Date(c):dd/MM/yyyy} - {c["description"]}"
         }).ToArray());

   /// <summary>Le filtre des modifications du site entre les deux dates ; 404 pour un site inconnu, 400 pour des dates invalides.</summary>
   private Func<JsonNode, bool> Period(string beginDate, string endDate, int siteId)
   {
      if (!sites.Any(s => (int)s["id"] == siteId))
         throw new BadHttpRequestException($"Le site {siteId} est inconnu.", 404);
      DateTime begin = Parse(beginDate), end = Parse(endDate);
      if (end < begin)
         throw new BadHttpRequestException("La date de fin précède la date de début.", 400);
      return c => (int)c["siteId"] == siteId && Date(c) >= begin && Date(c) <= end;
   }

   private static DateTime Date(JsonNode change) => DateTime.Parse((string)change["date"], CultureInfo.InvariantCulture);

   private static DateTime Parse(string yyyyMMdd) =>
      DateTime.TryParseExact(yyyyMMdd, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)
         ? date : throw new BadHttpRequestException($"Date invalide : {yyyyMMdd}.", 400);
}
