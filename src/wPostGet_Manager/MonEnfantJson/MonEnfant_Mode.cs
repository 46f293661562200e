using System.ComponentModel;

namespace wPostGet_Manager.MonEnfantJson;

/// <summary>
/// Mode de déclaration des disponibilités à monenfant.fr.
/// </summary>
public enum MonEnfant_Mode
{
   [Description("Transmission à néant")]
   zero = 0,
   [Description("Nombre de places fixes")]
   fix = 1,
   [Description("Selon le planning et l'agrément")]
   agrement = 2,
}
