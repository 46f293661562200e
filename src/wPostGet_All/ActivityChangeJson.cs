namespace wPostGet_All;

/// <summary>
/// Une modification d'activité des vacances pas encore répercutée sur les réservations.
/// </summary>
public class ActivityChangeJson
{
   public int Id { get; set; }
   public string DescriptionStr { get; set; }
}
