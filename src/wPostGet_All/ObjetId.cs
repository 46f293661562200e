namespace wPostGet_All;

/// <summary>
/// Un objet désigné par son identifiant et son libellé.
/// </summary>
public class ObjetId
{
   public int Id { get; set; }
   public string Objet { get; set; }

   public ObjetId() { }

   public ObjetId(string objet, int id)
   {
      Objet = objet;
      Id = id;
   }
}
