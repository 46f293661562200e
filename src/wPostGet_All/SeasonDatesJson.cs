namespace wPostGet_All;

/// <summary>
/// Une saison d'inscription.
/// </summary>
public class SeasonDatesJson
{
   /// <summary>Libellé affiché ("2025-2026").</summary>
   public string Label { get; set; }
}
