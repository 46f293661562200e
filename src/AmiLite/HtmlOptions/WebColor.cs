/*
 * Component colours; WebOptionsExt.Css maps each to a Bootstrap colour name, and maps the domain
 * colours such as Home or Child onto standard ones.
 */
namespace AmiLite.HtmlOptions;

/// <summary>
/// Couleurs des composants.
/// </summary>
public enum WebColor
{
   /// <summary>
   /// Css turns None into an empty name.
   /// </summary>
   None = 0,
   Primary = 1,
   Secondary = 2,
   Success = 3,
   Danger = 4,
   Warning = 5,
   Info = 6,
   Light = 7,
   Dark = 8,
   White = 9,
   Gray = 10,
   Light_Gray = 11,
   DarkBlue = 12,
   Amarante = 13,
   Responsable = 14,
   Home = 15,
   Contact = 16,
   Child = 17,
}
