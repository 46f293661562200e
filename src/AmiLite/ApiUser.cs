using wPostGet_Manager.MonEnfantJson;

namespace AmiLite;

/// <summary>
/// L'utilisateur connecté, tel que l'API le décrit.
/// </summary>
public class ApiUser
{
   public string Login { get; set; }

   /// <summary>Supérieur à 0 quand la session a été ouverte depuis Malice (poste de travail).</summary>
   public int FromForm { get; set; }

   /// <summary>Les sites de l'utilisateur avec leurs paramètres monenfant.fr.</summary>
   public MonEnfant_SiteAndParams_Json[] MonEnfantSites { get; set; }
}
