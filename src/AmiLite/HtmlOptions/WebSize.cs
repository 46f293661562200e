namespace AmiLite.HtmlOptions;

/// <summary>
/// Tailles des composants. Chaque écriture employée par les écrans existe ; les écritures d'une même taille ont la même valeur.
/// </summary>
public enum WebSize
{
   Md = 0, MD = Md, Medium = Md,
   xs = 1,
   Small = 2, sm = Small, SM = Small,
   Large = 3,
   xxxl = 4,
}
