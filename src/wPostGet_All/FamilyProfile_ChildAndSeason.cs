namespace wPostGet_All;

/// <summary>
/// Un enfant et la saison de ses inscriptions (bouton "Inscriptions ...").
/// </summary>
public class FamilyProfile_ChildAndSeason
{
   public FamilyProfile_ChildJson Child { get; set; }
   public CurrentNextPrevSeason Season { get; set; }
}
