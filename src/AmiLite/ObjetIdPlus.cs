namespace AmiLite;

/// <summary>
/// Un objet désigné par son identifiant, avec plusieurs libellés et une date (organisme : Str1 son nom ; enfant : Str1 son prénom, Str3 son nom complet, Date1 sa date de naissance).
/// </summary>
public class ObjetIdPlus
{
   public int Id { get; set; }
   public string Str1 { get; set; }
   public string Str3 { get; set; }
   public DateTime Date1 { get; set; }
}
