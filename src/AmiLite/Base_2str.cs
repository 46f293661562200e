namespace AmiLite;

/// <summary>
/// Deux chaînes liées (changement de mail : Str1 la nouvelle adresse, Str2 le code de vérification reçu).
/// </summary>
public class Base_2str
{
   public string Str1 { get; set; }
   public string Str2 { get; set; }
}
