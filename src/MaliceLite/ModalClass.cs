/*
 * Holds the single message the layout shows; each Show replaces the previous one whole, and
 * GlobalModal_Close only resets Display, leaving the old text in place.
 */
using AmiLite.HtmlOptions;

namespace MaliceLite;

/// <summary>
/// Le message global affiché par le layout : toast, modale ou session expirée.
/// </summary>
public class ModalClass
{
   public enum ApiDisplayType { None, Toast, Modal, Expired }

   public ApiDisplayType Display { get; set; }
   public WebColor Color { get; set; }
   public string Msg { get; set; }
   public string Title { get; set; }
   public string IconCss { get; set; }

   /// <summary>L'icône du message (HTML).</summary>
   public string Icon()
   {
      // A given IconCss wins; otherwise the icon follows Color, e.g. Danger gives fas
      // fa-exclamation-triangle and any unlisted color the info circle.
      string css = !string.IsNullOrEmpty(IconCss) ? IconCss : Color switch
      {
         WebColor.Danger => "fas fa-exclamation-triangle",
         WebColor.Warning => "fas fa-exclamation",
         WebColor.Success => "fas fa-check",
         _ => "fas fa-info-circle",
      };
      return $"<i class=\"{css} fa-3x text-{Color.Css()}\"></i>";
   }

   public void Show(ApiDisplayType display, ApiMsg msg)
   {
      Display = display;
      Color = msg.Color;
      Msg = msg.Msg;
      IconCss = msg.Icon;
      Title = msg.Title;
   }

   public void GlobalModal_Close() => Display = ApiDisplayType.None;
}
