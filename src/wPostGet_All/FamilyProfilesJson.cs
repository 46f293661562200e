namespace wPostGet_All;

/// <summary>
/// Le dossier de la famille : le foyer, les parents (le responsable d'abord), les enfants et les personnes autorisées.
/// </summary>
public class FamilyProfilesJson
{
   public FamilyProfile_HomeJson Home { get; set; } = new();
   public List<FamilyProfile_RespConjJson> Entities { get; set; } = new();
   public List<FamilyProfile_ChildJson> Childs { get; set; } = new();
   public FamilyProfile_wContactListJson ContactList { get; set; } = new();
   /// <summary>Quotient familial (0 : non renseigné).</summary>
   public int QF { get; set; }
   /// <summary>Date de début de validité du quotient familial.</summary>
   public DateTime QFDateD { get; set; }

   public bool ShouldSerializeContactList() => ContactList?.ContactList?.Count > 0;
   public bool ShouldSerializeQF() => QF != 0;
   public bool ShouldSerializeQFDateD() => QFDateD != default;
}
