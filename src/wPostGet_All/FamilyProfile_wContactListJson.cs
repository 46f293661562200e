namespace wPostGet_All;

/// <summary>
/// Les personnes autorisées de la famille.
/// </summary>
public class FamilyProfile_wContactListJson
{
   public List<FamilyProfile_wContactJson> ContactList { get; set; } = new();
}
