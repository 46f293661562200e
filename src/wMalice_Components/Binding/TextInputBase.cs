using Microsoft.AspNetCore.Components.Forms;

namespace wMalice_Components.Binding;

/// <summary>
/// Base des zones de saisie de texte (TextBoxFor, AreaFor, SearchFor) : le texte saisi est la valeur, tel quel.
/// </summary>
public abstract class TextInputBase : InputBase<string>
{
   protected override bool TryParseValueFromString(string value, out string result, out string validationErrorMessage)
   {
      result = value;
      validationErrorMessage = null;
      return true;
   }
}
