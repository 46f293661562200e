namespace AmiLite;

/// <summary>
/// Un libellé et un nombre (question spécifique du manager : son libellé et ses points ; fichier modèle : son nom).
/// </summary>
public class Base_StrInt
{
   public string Str { get; set; }
   public int Int { get; set; }
}
