// Tient lieu de api-adresse.data.gouv.fr (Base Adresse Nationale), que ce projet ne peut pas avoir :
// une recherche sur un petit fichier d'adresses (data/addresses.json), notée selon la ressemblance de chaque entrée avec le texte cherché.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace MaliceApi;

public class AddressStore
{
   private readonly JsonArray addresses;

   public AddressStore(string dataDir)
   {
      addresses = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "addresses.json"))).AsArray();
   }

   /// <summary>Les entrées qui ressemblent au texte, la mieux notée d'abord, au format GeoJSON de l'API.</summary>
   public JsonObject Search(string q, int limit, string type)
   {
      string[] words = Words(q);
      var features = new JsonArray();
      foreach (var (entry, score) in addresses
         .Where(a => string.IsNullOrEmpty(type) || (string)a["type"] == type)
         .Select(a => (entry: a, score: Score(words, Words(Label(a)))))
         .Where(s => s.score > 0)
         .OrderByDescending(s => s.score)
         .Take(limit > 0 ? limit : 5))
      {
         JsonObject properties = entry.DeepClone().AsObject();
         properties["label"] = Label(entry);
         properties["score"] = Math.Round(score, 4);
         features.Add(new JsonObject { ["type"] = "Feature", ["properties"] = properties });
      }
      return new JsonObject { ["type"] = "FeatureCollection", ["query"] = q, ["features"] = features };
   }

   private static string Label(JsonNode a) => (string)a["type"] == "municipality" ? $"{a["city"]}" : $"{a["name"]} {a["postcode"]} {a["city"]}";

   /// <summary>Part des mots cherchés trouvés (mot entier : 1, début de mot : 0,5), diminuée des mots de l'entrée non cherchés.</summary>
   private static double Score(string[] words, string[] label)
   {
      if (words.Length == 0) return 0;
      double found = words.Sum(w => label.Contains(w) ? 1 : label.Any(l => l.StartsWith(w)) ? 0.5 : 0);
      return found == 0 ? 0 : found / words.Length * (0.9 + 0.1 * Math.Min(words.Length, label.Length) / label.Length);
   }

   /// <summary>Les mots du texte, en minuscules et sans accents.</summary>
   private static string[] Words(string text)
   {
      string plain = new((text ?? "").Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
      return plain.ToLowerInvariant().Split(new[] { ' ', '-', ',', '\'' }, StringSplitOptions.RemoveEmptyEntries);
   }
}
