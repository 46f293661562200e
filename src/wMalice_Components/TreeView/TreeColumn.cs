using AmiLite.HtmlOptions;

namespace wMalice_Components.TreeView;

/// <summary>
/// Une colonne de l'arbre : ses contrôles, leur alignement, son style.
/// </summary>
public class TreeColumn<T>
{
   public List<BindableControl<T>> Controls { get; }
   public TextAlign TextAlign { get; }
   public VerticalAlign VerticalAlign { get; }
   public string Style { get; }
   public string CssClass { get; }
   /// <summary>Rang de la colonne dans la ligne.</summary>
   public int ColumnNo { get; }
   public bool Hidden { get; }

   public TreeColumn(List<BindableControl<T>> controls, TextAlign textAlign, VerticalAlign verticalAlign, string style, string cssClass, int columnNo, bool hidden)
   {
      Controls = controls;
      TextAlign = textAlign;
      VerticalAlign = verticalAlign;
      Style = style;
      CssClass = cssClass;
      ColumnNo = columnNo;
      Hidden = hidden;
   }

   /// <summary>Les classes Bootstrap de l'alignement.</summary>
   public string AlignCss =>
      "justify-content-" + TextAlign switch { TextAlign.Center => "center", TextAlign.Right => "end", _ => "start" }
      + " align-items-" + VerticalAlign switch { VerticalAlign.Middle => "center", VerticalAlign.Bottom => "end", _ => "start" };
}
