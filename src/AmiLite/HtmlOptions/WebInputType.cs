namespace AmiLite.HtmlOptions;

/// <summary>
/// Type HTML d'une zone de saisie.
/// </summary>
public enum WebInputType
{
   Text,
}
