namespace AmiLite.HtmlOptions;

/// <summary>
/// Alignement horizontal d'un contenu.
/// </summary>
public enum TextAlign
{
   Left,
   Center,
   Right,
}
