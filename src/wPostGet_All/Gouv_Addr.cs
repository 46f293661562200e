namespace wPostGet_All;

/// <summary>
/// Réponse de la recherche d'adresses api-adresse.data.gouv.fr (GeoJSON), avec les noms de l'API.
/// </summary>
public class Gouv_Addr
{
   public List<Gouv_Addr_Feature> features { get; set; } = new();
}

/// <summary>Une adresse trouvée.</summary>
public class Gouv_Addr_Feature
{
   public Gouv_Addr_Properties properties { get; set; }
}

/// <summary>Les propriétés d'une adresse trouvée : score de ressemblance (0 à 1), voie, code postal, commune, code INSEE.</summary>
public class Gouv_Addr_Properties
{
   public double score { get; set; }
   public string name { get; set; }
   public string postcode { get; set; }
   public string city { get; set; }
   public string citycode { get; set; }
}
