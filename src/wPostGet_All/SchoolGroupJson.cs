namespace wPostGet_All;

/// <summary>
/// Un groupe scolaire (école, niveau, classe...) et ses sous-groupes.
/// </summary>
public class SchoolGroupJson
{
   public int Id { get; set; }
   public string Name { get; set; }
   /// <summary>0 : groupe racine.</summary>
   public int ParentId { get; set; }
   public SchoolGroupJson[] Children { get; set; } = [];
}
