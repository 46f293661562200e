namespace AmiLite.HtmlOptions;

/// <summary>
/// État d'une case à cocher.
/// </summary>
public enum CheckState
{
   Unchecked = 0,
   Checked = 1,
}
