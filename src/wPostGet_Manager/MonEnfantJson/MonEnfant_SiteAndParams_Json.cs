using wPostGet_All;

namespace wPostGet_Manager.MonEnfantJson;

/// <summary>
/// Un site Malice et ses paramètres monenfant.fr (null : non configuré).
/// </summary>
public class MonEnfant_SiteAndParams_Json
{
   public ObjetId Site { get; set; }
   /// <summary>
   /// Null until the site is configured. SiteParams fills in defaults before the first change.
   /// </summary>
   public MonEnfant_Params_Json Params { get; set; }
}
