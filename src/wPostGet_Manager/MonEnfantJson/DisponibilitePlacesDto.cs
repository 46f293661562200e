namespace wPostGet_Manager.MonEnfantJson;

/// <summary>
/// Nombre de places d'une demi-journée, tous âges confondus.
/// </summary>
public class DisponibilitePlacesDto
{
   public int sansTrancheAge { get; set; }
}
