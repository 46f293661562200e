namespace wPostGet_All;

/// <summary>
/// L'école (groupe scolaire) fréquentée par un enfant pendant une saison.
/// </summary>
public class ProfileSchoolJson
{
   /// <summary>Identifiant du groupe scolaire ; 0 : aucun.</summary>
   public int School { get; set; }
   public string SchoolName { get; set; }
   /// <summary>Vrai : inscription nouvelle, pas encore validée.</summary>
   public bool DBChangesPending { get; set; }

   public ProfileSchoolJson CreateDeepCopy() => (ProfileSchoolJson)MemberwiseClone();
}
