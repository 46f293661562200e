namespace wPostGet_All;

/// <summary>
/// Une personne à contacter ou autorisée pour les enfants de la famille.
/// </summary>
public class FamilyProfile_wContactJson
{
   public string ShortGuid { get; set; }
   public string Name { get; set; }
   public string Firstname { get; set; }
   public string Phone { get; set; }
   public string Phone2 { get; set; }
   public FamilyProfile_wContact_Link ContactLink { get; set; } = new();

   /// <summary>
   /// Les erreurs du contact, chacune précédée de prefix quand il est donné. Tel 2 et le commentaire sont facultatifs.
   /// </summary>
   public List<string> wContactErrorList(string prefix)
   {
      string p = string.IsNullOrEmpty(prefix) ? "" : prefix + " : ";
      var errors = new List<string>();
      if (string.IsNullOrWhiteSpace(Name))
         errors.Add(p + "Le nom du contact est obligatoire.");
      if (string.IsNullOrWhiteSpace(Firstname))
         errors.Add(p + "Le prénom du contact est obligatoire.");
      if (string.IsNullOrWhiteSpace(Phone))
         errors.Add(p + "Le téléphone (Tel 1) du contact est obligatoire.");
      if (ContactLink.ChildRight == FamilyProfile_wContact_Link.ChildRightEnum.NonRenseigne)
         errors.Add(p + "L'autorisation du contact est obligatoire.");
      if (ContactLink.Qualif == null)
         errors.Add(p + "La qualité du contact est obligatoire.");
      return errors;
   }
}
