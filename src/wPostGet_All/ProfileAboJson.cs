using AmiCommun;
using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Un abonnement, ou une demande (besoin) tant que AboId vaut 0.
/// </summary>
public class ProfileAboJson
{
   /// <summary>0 : demande nouvelle, pas encore enregistrée (elle peut être supprimée).</summary>
   public int AboId { get; set; }
   public int ServiceId { get; set; }
   public string Label { get; set; }
   public string LabelComplement { get; set; }
   public int PeriodId { get; set; }
   /// <summary>Accueil périscolaire : 1 matin, 2 soir, 4 matin et soir ; 0 sinon.</summary>
   public int AboContratPerisco { get; set; }
   /// <summary>Préinscription.</summary>
   public NonOui Pre { get; set; }

   public ProfileAboJson() { }

   public ProfileAboJson(int aboId, int serviceId, string label, string labelComplement, int periodId, int aboContratPerisco, bool pre)
   {
      AboId = aboId;
      ServiceId = serviceId;
      Label = label;
      LabelComplement = labelComplement;
      PeriodId = periodId;
      AboContratPerisco = aboContratPerisco;
      Pre = pre.ToNonOui();
   }

   public ProfileAboJson CreateDeepCopy() => (ProfileAboJson)MemberwiseClone();
}
