using System.ComponentModel;
using System.Reflection;

namespace AmiCommun;

public static class Ext
{
   /// <summary>Vrai si la liste existe et contient au moins un élément.</summary>
   public static bool HasRows<T>(this IEnumerable<T> src) => src != null && src.Any();

   /// <summary>Le texte [Description] de la valeur, sinon son nom.</summary>
   public static string GetDescription(this Enum value)
   {
      string name = value.ToString();
      return value.GetType().GetField(name)?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? name;
   }

   /// <summary>Les lignes du texte (fins de ligne CRLF ou LF).</summary>
   public static IEnumerable<string> SplitLines(this string text) => text.Split(["\r\n", "\n"], StringSplitOptions.None);
}
