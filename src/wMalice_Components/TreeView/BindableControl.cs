using Microsoft.AspNetCore.Components;

namespace wMalice_Components.TreeView;

/// <summary>
/// Un contrôle d'une colonne de l'arbre, lié par son nom à une propriété du nœud, dont il affiche la valeur.
/// </summary>
public class BindableControl<T>
{
   public string PropertyName { get; }
   /// <summary>Identifiant du contrôle dans la ligne (colonne_rang) ; l'élément rendu a pour id "{Id}_{indice du nœud}".</summary>
   public string Id { get; }

   public BindableControl(string propertyName, string id)
   {
      PropertyName = propertyName;
      Id = id;
   }

   public virtual RenderFragment Render(T node, int index) => builder =>
   {
      builder.OpenElement(0, "span");
      builder.AddAttribute(1, "id", $"{Id}_{index}");
      builder.AddContent(2, typeof(T).GetProperty(PropertyName)?.GetValue(node)?.ToString());
      builder.CloseElement();
   };
}
