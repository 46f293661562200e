namespace wPostGet_All;

/// <summary>
/// Une période d'inscription d'un service (trimestre, vacances...).
/// </summary>
public class PeriodJson
{
   public int Id { get; set; }
   public string Name { get; set; }
   /// <summary>Type de période (ProfileServiceJson.PeriodToSelect).</summary>
   public int IdType { get; set; }
}
