namespace AmiLite;

/// <summary>
/// Paramètres du client (la structure utilisatrice de Malice), lus une fois auprès de l'API.
/// </summary>
public class APIJson
{
   /// <summary>Appellation de l'enfant chez ce client ("enfant", "bébé"...).</summary>
   public string ChildTitle { get; set; }

   /// <summary>L'appellation avec son article ("l'enfant", "le bébé") ; maj : première lettre en capitale.</summary>
   public string ChildTitle_lela(bool maj = false)
   {
      string title = (ChildTitle ?? "").Trim();
      string s = (title.Length > 0 && "aeiouyhéèêàâîôû".Contains(char.ToLower(title[0])) ? "l'" : "le ") + title;
      return maj ? char.ToUpper(s[0]) + s[1..] : s;
   }

   /// <summary>Adresse des ressources propres au client (feuilles de style...).</summary>
   public string CustResourcesUrl { get; set; }

   /// <summary>Version des ressources, ajoutée à l'adresse pour renouveler le cache du navigateur.</summary>
   public string Version { get; set; }

   /// <summary>Adresse d'une ressource propre au client, avec sa version si appendVersion.</summary>
   public string CustResourcesPath(string relPath, bool appendVersion)
   {
      string url = CustResourcesUrl?.TrimEnd('/') + "/" + relPath.TrimStart('/');
      return appendVersion && !string.IsNullOrEmpty(Version) ? url + "?v=" + Uri.EscapeDataString(Version) : url;
   }
}
