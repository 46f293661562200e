using System.ComponentModel;
using System.Reflection;
using AmiLite.Enums;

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

   /// <summary>Oui : vrai.</summary>
   public static bool ToBool(this NonOui value) => value == NonOui.Oui;

   /// <summary>Vrai : Oui.</summary>
   public static NonOui ToNonOui(this bool value) => value ? NonOui.Oui : NonOui.Non;

   /// <summary>Les lignes du texte (fins de ligne CRLF ou LF).</summary>
   public static IEnumerable<string> SplitLines(this string text) => text.Split(["\r\n", "\n"], StringSplitOptions.None);
}
