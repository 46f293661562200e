namespace wPostGet_All;

/// <summary>
/// Un service (accueil, cantine, activité...) qu'une famille peut demander, ou une de ses périodes.
/// </summary>
public class ProfileServiceJson
{
   public int Id { get; set; }
   public string Label { get; set; }
   /// <summary>0 : service racine.</summary>
   public int ParentId { get; set; }
   /// <summary>Pourquoi le service n'est pas disponible ; vide s'il l'est.</summary>
   public string wwwNotPossibleText { get; set; }
   /// <summary>Libellé HTML du choix désactivé (calculé par l'écran).</summary>
   public string localLabelDisabled { get; set; }
   public bool TownNotAllowed { get; set; }
   public bool AgeNotAllowed { get; set; }
   /// <summary>Demande possible en renouvellement, dès AboRenewDate.</summary>
   public bool AboRenewAllowed { get; set; }
   /// <summary>Demande possible pour un adhérent, dès AboRegisterAdhDate.</summary>
   public bool AboRegisterAdhAllowed { get; set; }
   /// <summary>Demande possible pour un non-adhérent, dès AboRegisterDate.</summary>
   public bool AboRegisterAllowed { get; set; }
   /// <summary>Places restantes à la MJC ; négatif : complet.</summary>
   public int MaxAboMJC { get; set; }
   public int PeriodId { get; set; }
   /// <summary>Accueil périscolaire : 1 matin, 2 soir, 4 matin et soir.</summary>
   public int AboContratPerisco { get; set; }
   /// <summary>Type des périodes à choisir (Periods[].IdType) ; 0 : aucune.</summary>
   public int PeriodToSelect { get; set; }
   /// <summary>6 : demander matin et/ou soir.</summary>
   public int PeriscoMode { get; set; }

   public ProfileServiceJson() { }

   public ProfileServiceJson(int id, string label, int periodId, int aboContratPerisco)
   {
      Id = id;
      Label = label;
      PeriodId = periodId;
      AboContratPerisco = aboContratPerisco;
   }
}
