using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Un fichier requis pour poursuivre une inscription (abonnement, préinscription crèche).
/// </summary>
public class FileNeededJson
{
   public int Id { get; set; }
   public FilesType FileType { get; set; }
   /// <summary>L'enfant concerné, 0 : la famille.</summary>
   public int EntityFor { get; set; }
   public string Description { get; set; }
}
