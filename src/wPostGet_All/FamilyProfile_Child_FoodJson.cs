using System.ComponentModel;
using AmiCommun;
using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// La fiche restauration d'un enfant : son régime.
/// </summary>
public class FamilyProfile_Child_FoodJson
{
   public enum FoodRestriction
   {
      [Description("Aucune restriction")] Aucune = 0,
      [Description("Sans porc")] SansPorc = 1,
      [Description("Sans viande")] SansViande = 2,
      [Description("Végétarien")] Vegetarien = 3,
      [Description("Autre (à préciser)")] Autre = 4,
   }

   public FoodRestriction Restrict { get; set; }
   /// <summary>Explication des restrictions (régime "Autre").</summary>
   public string Spec { get; set; }
   public NonOui ValidatedByFamily { get; set; }

   /// <summary>Résumé HTML du régime ; vide tant que rien n'est rempli ni validé.</summary>
   public string ToHtmlString()
   {
      if (Restrict == FoodRestriction.Aucune && string.IsNullOrWhiteSpace(Spec) && ValidatedByFamily == NonOui.Non) return "";
      return "<b>Régime :</b> " + Restrict.GetDescription()
         + (string.IsNullOrWhiteSpace(Spec) ? "" : "<br>" + Spec.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
   }
}
