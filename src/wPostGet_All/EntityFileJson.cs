using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Un document de la famille (ou d'un enfant) déposé sur le portail.
/// </summary>
public class EntityFileJson
{
   /// <summary>0 : nouveau fichier.</summary>
   public int Id { get; set; }
   public FilesType FileType { get; set; }
   /// <summary>Déposé pour un fichier requis.</summary>
   public bool FromFileNeeded { get; set; }
   /// <summary>L'enfant concerné, 0 : la famille.</summary>
   public int EntityFor { get; set; }
   public string Description { get; set; }
   /// <summary>Mots clés séparés par des virgules.</summary>
   public string Keywords { get; set; }
   /// <summary>Les structures qui ont accès au fichier, 0 : toutes.</summary>
   public List<int> SitesId { get; set; } = new List<int>();
   /// <summary>Le contenu du fichier, null pour un document papier.</summary>
   public byte[] Data { get; set; }
   public string FullName { get; set; }
   /// <summary>Document papier détenu par la structure.</summary>
   public bool Paper { get; set; }
}
