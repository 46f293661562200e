namespace AmiLite.HtmlOptions;

/// <summary>
/// Traduction des options en classes Bootstrap 5 / animate.css.
/// </summary>
public static class WebOptionsExt
{
   /// <summary>Nom Bootstrap de la couleur (bg-, text-, btn-, border-...).</summary>
   public static string Css(this WebColor color) => color switch
   {
      WebColor.Primary or WebColor.DarkBlue => "primary",
      WebColor.Secondary or WebColor.Gray => "secondary",
      WebColor.Success or WebColor.Home => "success",
      WebColor.Danger or WebColor.Amarante => "danger",
      WebColor.Warning or WebColor.Child => "warning",
      WebColor.Info or WebColor.Responsable or WebColor.Contact => "info",
      WebColor.Light or WebColor.Light_Gray => "light",
      WebColor.Dark => "dark",
      WebColor.White => "white",
      _ => "",
   };

   /// <summary>Suffixe Bootstrap de la taille ("sm", "lg"...), vide pour la taille normale.</summary>
   public static string Css(this WebSize size) => size switch
   {
      WebSize.xs or WebSize.Small => "sm",
      WebSize.Large or WebSize.xxxl => "lg",
      _ => "",
   };

   /// <summary>Classe animate.css (forme sans préfixe, avec "animated") de l'animation.</summary>
   public static string Css(this WebAnimation animation) => char.ToLower(animation.ToString()[0]) + animation.ToString()[1..];
}
