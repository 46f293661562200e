/*
 * A child's health card: allergies grouped by kind, disability, equipment, doctor, treatment and
 * the family's validation. ToHtmlString turns only the filled fields into an HTML summary, and an
 * empty result tells the child whether to serialize the card.
 */
using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// La fiche sanitaire d'un enfant.
/// </summary>
public class FamilyProfile_Child_HealthJson
{
   public class Allergy
   {
      public List<AllergyPbSol> FoodPbs { get; set; } = new();
      public List<AllergyPbSol> MedPbs { get; set; } = new();
      public List<AllergyPbSol> OtherPbs { get; set; } = new();
      public NonOui Asthme { get; set; }
   }

   /// <summary>
   /// May be null: the summary then shows no asthma and no allergy lines.
   /// </summary>
   public Allergy Allergies { get; set; }
   /// <summary>Handicap reconnu MDPH.</summary>
   public NonOui MDPH { get; set; }
   /// <summary>Appareillage (lunettes, prothèses auditives...).</summary>
   public string Equipment { get; set; }
   /// <summary>Nom du médecin traitant.</summary>
   public string Dr { get; set; }
   public string DrPhone { get; set; }
   public string NumSecSoc { get; set; }
   /// <summary>Traitement médical.</summary>
   public string MedTrt { get; set; }
   /// <summary>Difficultés de santé et précautions à prendre.</summary>
   public string HealthPb { get; set; }
   /// <summary>
   /// Not shown in the summary; a family must set it to Oui when an enrolment needs this card.
   /// </summary>
   public NonOui ValidatedByFamily { get; set; }

   /// <summary>Résumé HTML des renseignements remplis, avec les libellés de la fiche ; vide si rien n'est rempli.</summary>
   public string ToHtmlString()
   {
      var lines = new List<string>();
      // Skips blank values and escapes the value only, with & done first so the later entities are
      // not escaped twice.
      void Add(string label, string value)
      {
         if (!string.IsNullOrWhiteSpace(value)) lines.Add($"<b>{label} :</b> {value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")}");
      }
      void AddAllergies(string label, List<AllergyPbSol> pbs)
      {
         // A null list counts as empty; entries with a blank Pb are dropped.
         foreach (var pb in pbs?.Where(x => !string.IsNullOrWhiteSpace(x.Pb)) ?? [])
            Add(label, pb.Pb + (string.IsNullOrWhiteSpace(pb.Solution) ? "" : " (conduite à tenir : " + pb.Solution + ")"));
      }
      if (MDPH == NonOui.Oui) Add("Handicap Reconnu MDPH", "Oui");
      if (Allergies?.Asthme == NonOui.Oui) Add("Asthme", "Oui");
      Add("Appareillage", Equipment);
      Add("Médecin traitant", Dr);
      Add("Téléphone", DrPhone);
      Add("Numéro de sécurité sociale", NumSecSoc);
      Add("Traitement médical", MedTrt);
      AddAllergies("Allergie alimentaire", Allergies?.FoodPbs);
      AddAllergies("Allergie médicamenteuse", Allergies?.MedPbs);
      AddAllergies("Allergie autre", Allergies?.OtherPbs);
      Add("Difficultés de santé et précautions à prendre", HealthPb);
      // Nothing filled gives "", because no line was added.
      return string.Join("<br>", lines);
   }
}
