namespace wPostGet_All;

/// <summary>
/// Les abonnements et demandes (besoins) d'un enfant pour une saison.
/// </summary>
public class ProfileAboListJson
{
   public List<ProfileAboJson> AbosAndNeedsList { get; set; } = new();

   public ProfileAboListJson CreateDeepCopy() => new() { AbosAndNeedsList = AbosAndNeedsList?.Select(x => x.CreateDeepCopy()).ToList() };
}
