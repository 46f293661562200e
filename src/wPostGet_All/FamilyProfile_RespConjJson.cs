using System.Text.Json.Serialization;
using AmiCommun;
using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Un parent du dossier de la famille : le responsable, son conjoint ou un parent décédé.
/// </summary>
public class FamilyProfile_RespConjJson
{
   /// <summary>0 tant que le compte n'est pas validé.</summary>
   public int Id { get; set; }
   public ForWho Role { get; set; }
   public Quality Quality { get; set; }
   public Gender Gender { get; set; }
   public string Name { get; set; }
   public string Firstname { get; set; }
   public string Birthname { get; set; }
   /// <summary>default(DateTime) : non renseignée.</summary>
   public DateTime BirthDate { get; set; }
   public string Address1 { get; set; }
   public string Address2 { get; set; }
   public string Address3 { get; set; }
   public string CP_ { get; set; }
   public string Town { get; set; }
   /// <summary>Le login du responsable.</summary>
   public string Mail { get; set; }
   public string Phone { get; set; }
   /// <summary>Le téléphone 1 tel que le formulaire le saisit : la même valeur que Phone.</summary>
   [JsonIgnore]
   public string PhoneStr { get => Phone; set => Phone = value; }
   public string Phone2Str { get; set; }
   public string PhoneProStr { get; set; }
   public CatSocPro CatSocPro { get; set; }
   /// <summary>Identité venue de FranceConnect : prénom et nom de naissance non modifiables.</summary>
   public NonOui FromFranceConnect { get; set; }
   /// <summary>FranceConnect n'a pas transmis le genre et la date de naissance : ils restent modifiables.</summary>
   public bool FranceConnectWithLimitScopes { get; set; }

   /// <summary>
   /// Les champs obligatoires manquants ou mal formés, chaque message précédé de who ; liste vide : la fiche est valide.
   /// identity : qualité, genre, nom d'usage et prénom ; skipAddress : sans adresse ; skipContact : sans téléphone, mail ni catégorie socio-professionnelle (parent décédé).
   /// </summary>
   public List<string> EntityErrorList(string who, bool identity, bool skipAddress, bool skipContact)
   {
      var list = new List<string>();
      void Required(bool missing, string label)
      {
         if (missing) list.Add($"{who} : {label} obligatoire");
      }
      if (identity)
      {
         Required(Quality == Quality.None, "Qualité");
         Required(Gender == Gender.None, "Genre");
         Required(string.IsNullOrWhiteSpace(Name), "Nom d'usage");
         Required(string.IsNullOrWhiteSpace(Firstname), "Prénom");
      }
      if (!skipAddress)
      {
         Required(string.IsNullOrWhiteSpace(Address1), "Adresse");
         Required(string.IsNullOrWhiteSpace(CP_), "Code postal");
         Required(string.IsNullOrWhiteSpace(Town), "Ville");
      }
      if (!skipContact)
      {
         // Le mail du conjoint n'est pas modifiable ici : vérifié seulement s'il est rempli
         if (string.IsNullOrWhiteSpace(Mail))
            Required(Role != ForWho.Conjoint, "Mail");
         else if (!MailUtilities.IsValidEmail(Mail))
            list.Add($"{who} : Mail invalide");
         Required(string.IsNullOrWhiteSpace(PhoneStr), "Téléphone 1");
         Required(CatSocPro == CatSocPro.None, "Catégorie socio-professionnelle");
      }
      return list;
   }
}
