namespace AmiLite.HtmlOptions;

/// <summary>
/// Alignement vertical d'un contenu.
/// </summary>
public enum VerticalAlign
{
   Top,
   Middle,
   Bottom,
}
