namespace AmiLite;

/// <summary>
/// Un libellé et un nombre (nom d'un fichier modèle, question et ses points...).
/// </summary>
public class Base_StrInt
{
   public string Str { get; set; }
   public int Int { get; set; }
}
