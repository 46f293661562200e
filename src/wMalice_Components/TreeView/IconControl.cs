using AmiLite.HtmlOptions;
using Microsoft.AspNetCore.Components;

namespace wMalice_Components.TreeView;

/// <summary>
/// Une icône (classes Font Awesome) de la couleur donnée, la même sur chaque nœud.
/// </summary>
public class IconControl<T> : BindableControl<T>
{
   public string IconCss { get; }
   public WebColor Color { get; }

   public IconControl(string iconCss, WebColor color, string id) : base(null, id)
   {
      IconCss = iconCss;
      Color = color;
   }

   public override RenderFragment Render(T node, int index) => builder =>
   {
      builder.OpenElement(0, "i");
      builder.AddAttribute(1, "id", $"{Id}_{index}");
      builder.AddAttribute(2, "class", $"{IconCss} text-{Color.Css()}");
      builder.CloseElement();
   };
}
