namespace wPostGet_Manager.MonEnfantJson;

/// <summary>
/// Une structure d'un compte monenfant.fr.
/// </summary>
public class InfosStructureDto
{
   public string id { get; set; }
   public string nom { get; set; }
}
