namespace AmiLite;

/// <summary>
/// Paramètres du client (la structure utilisatrice de Malice), lus une fois auprès de l'API.
/// </summary>
public class APIJson
{
   /// <summary>Appellation de l'enfant chez ce client ("enfant", "bébé"...).</summary>
   public string ChildTitle { get; set; }

   /// <summary>L'appellation avec son article ("l'enfant", "le bébé"), avec une majuscule en début de phrase si upper.</summary>
   public string ChildTitle_lela(bool upper = false)
   {
      string title = ChildTitle ?? "";
      string lela = ("aeéèêiouyh".Contains(char.ToLower(title.FirstOrDefault(' '))) ? "l'" : "le ") + title;
      return upper ? char.ToUpper(lela[0]) + lela[1..] : lela;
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

   /// <summary>L'appellation avec une majuscule ("Enfant").</summary>
   public string ChildTitle_Maj() => string.IsNullOrEmpty(ChildTitle) ? "" : char.ToUpper(ChildTitle[0]) + ChildTitle[1..];
}
