namespace AmiLite.HtmlOptions;

/// <summary>
/// Couleurs des composants. Chaque écriture employée par les écrans existe ; les écritures d'une même couleur ont la même valeur.
/// </summary>
public enum WebColor
{
   None = 0,
   Primary = 1, primary = Primary, Blue = Primary, blue = Primary,
   Secondary = 2, secondary = Secondary,
   Success = 3, success = Success, SUCCESS = Success, green = Success,
   Danger = 4, danger = Danger, DANGER = Danger, Red = Danger,
   Warning = 5, warning = Warning, WARNING = Warning,
   Info = 6, info = Info,
   Light = 7, light = Light,
   Dark = 8, dark = Dark,
   White = 9, white = White,
   Gray = 10,
   Light_Gray = 11,
   DarkBlue = 12,
   Amarante = 13,
   Responsable = 14,
   Home = 15,
   Contact = 16,
   Child = 17,
}
