using AmiLite.HtmlOptions;

namespace MaliceLite;

/// <summary>
/// Un message à afficher dans la modale globale.
/// </summary>
public class ApiMsg
{
   public WebColor Color { get; set; }
   public string Msg { get; set; }
   /// <summary>Classes Font Awesome de l'icône ; vide : celle de la couleur.</summary>
   public string Icon { get; set; }
   public string Title { get; set; }

   public ApiMsg(WebColor color, string msg, string icon, string title)
   {
      Color = color;
      Msg = msg;
      Icon = icon;
      Title = title;
   }
}
