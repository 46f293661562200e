namespace wPostGet_All;

/// <summary>
/// Un fichier choisi par l'utilisateur : son contenu et son nom.
/// </summary>
public class FileDataJson
{
   public byte[] Data { get; set; }
   public string FullName { get; set; }
}
