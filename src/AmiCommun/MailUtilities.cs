using System.Text.RegularExpressions;

namespace AmiCommun;

public static class MailUtilities
{
   /// <summary>Vrai si le texte a la forme d'une adresse mail (nom@domaine.ext) ; faux pour un texte vide ou absent.</summary>
   public static bool IsValidEmail(string mail) =>
      !string.IsNullOrEmpty(mail) && Regex.IsMatch(mail, @"^[\w.+-]+@[\w-]+(\.[\w-]+)*\.[A-Za-z]{2,}$");
}
