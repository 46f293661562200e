namespace AmiLite.HtmlOptions;

/// <summary>
/// Tailles des composants.
/// </summary>
public enum WebSize
{
   Medium = 0,
   /// <summary>
   /// Css() renders xs as "sm" and xxxl as "lg"; Medium adds no suffix.
   /// </summary>
   xs = 1,
   Small = 2,
   Large = 3,
   xxxl = 4,
}
