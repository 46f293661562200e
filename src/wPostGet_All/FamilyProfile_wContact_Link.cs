using System.ComponentModel;

namespace wPostGet_All;

/// <summary>
/// Le lien d'un contact avec les enfants de la famille : ce qu'il peut faire, sa qualité, un commentaire.
/// </summary>
public class FamilyProfile_wContact_Link
{
   public enum ChildRightEnum
   {
      [Description("(Sélectionner...)")] NonRenseigne = 0,
      [Description("À prévenir en cas d'urgence")] Urgence,
      [Description("Peut venir chercher l'enfant")] Recuperer,
      [Description("À prévenir et peut venir chercher l'enfant")] UrgenceEtRecuperer,
   }

   public ChildRightEnum ChildRight { get; set; }
   /// <summary>Identifiant de la qualité (ObjetId.Id), null tant qu'elle n'est pas choisie.</summary>
   public int? Qualif { get; set; }
   public string Comment { get; set; }
}
