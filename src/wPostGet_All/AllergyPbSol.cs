namespace wPostGet_All;

/// <summary>
/// Une allergie : sa cause et la conduite à tenir.
/// </summary>
public class AllergyPbSol
{
   /// <summary>Cause de l'allergie.</summary>
   public string Pb { get; set; }
   /// <summary>Conduite à tenir.</summary>
   public string Solution { get; set; }
}
