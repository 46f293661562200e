using AmiCommun;
using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Un enfant du profil famille.
/// </summary>
public class FamilyProfile_ChildJson
{
   /// <summary>Clé provisoire d'un enfant pas encore enregistré.</summary>
   public string ShortGuid { get; set; }
   public string Name { get; set; }
   public string Firstname { get; set; }
   /// <summary>Date de naissance (estimée pour un enfant à naître) ; MinValue : non renseignée.</summary>
   public DateTime BirthDate { get; set; }
   public NonOui Unborn { get; set; }
   public Gender Gender { get; set; }
   /// <summary>Photos et vidéos refusées.</summary>
   public NonOui PicDeny { get; set; }
   /// <summary>Autorisé à sortir seul.</summary>
   public NonOui OutAlone { get; set; }

   public FamilyProfile_Child_HealthJson HealthCard { get; set; } = new();
   public FamilyProfile_Child_FoodJson FoodCard { get; set; } = new();
   /// <summary>Une inscription de l'enfant demande la fiche (donné par le serveur).</summary>
   public bool HealthCardNeeded { get; set; }
   public bool FoodCardNeeded { get; set; }
   public bool ContactsCardNeeded { get; set; }

   public ProfileSchoolJson ProfileSchool { get; set; }
   public ProfileSchoolJson ProfileSchoolNextSeason { get; set; }
   public ProfileAboListJson AbosAndNeedsList { get; set; }
   public ProfileAboListJson AbosAndNeedsListNextSeason { get; set; }

   public bool ShouldSerializeHealthCard() => !string.IsNullOrEmpty(HealthCard?.ToHtmlString());
   public bool ShouldSerializeFoodCard() => !string.IsNullOrEmpty(FoodCard?.ToHtmlString());

   /// <summary>Remplace les membres nuls par leur valeur vide.</summary>
   public void InitNotNullableValues()
   {
      Name ??= "";
      Firstname ??= "";
      HealthCard ??= new();
      FoodCard ??= new();
      ProfileSchool ??= new();
      ProfileSchoolNextSeason ??= new();
      AbosAndNeedsList ??= new();
      AbosAndNeedsListNextSeason ??= new();
   }

   /// <summary>Résumé HTML de l'école et des besoins : ceux de la saison en cours avec withSpan (une ligne par partie), sinon ceux de la saison suivante.</summary>
   public string Summary_SchoolAndNeeds(string seasonText, bool withSpan)
   {
      var school = withSpan ? ProfileSchool : ProfileSchoolNextSeason;
      var needs = (withSpan ? AbosAndNeedsList : AbosAndNeedsListNextSeason)?.AbosAndNeedsList;
      string[] parts =
      {
         $"<b>{seasonText}</b>",
         "Ecole : " + (string.IsNullOrEmpty(school?.SchoolName) ? "non renseignée" : school.SchoolName),
         "Besoins : " + (needs.HasRows() ? string.Join(", ", needs.Select(x => (x.Label + " " + x.LabelComplement).Trim() + (x.Pre == NonOui.Oui ? " - Préinscription" : ""))) : "aucun"),
      };
      return withSpan ? string.Concat(parts.Select(x => $"<span class=\"d-block\">{x}</span>")) : string.Join(" - ", parts);
   }

   /// <summary>Les erreurs qui empêchent d'enregistrer l'enfant, chacune précédée de prefix ; les fiches à valider par la famille ne sont pas demandées à un gestionnaire.</summary>
   public List<string> ChildErrorList(string prefix, bool isManager)
   {
      var errors = new List<string>();
      if (string.IsNullOrWhiteSpace(Name)) errors.Add("Le nom est obligatoire.");
      if (string.IsNullOrWhiteSpace(Firstname)) errors.Add("Le prénom est obligatoire.");
      if (BirthDate == DateTime.MinValue) errors.Add("La date de naissance est obligatoire.");
      else if (Unborn == NonOui.Oui && BirthDate.Date <= DateTime.Today) errors.Add("La date de naissance estimée doit être à venir.");
      if (Unborn == NonOui.Non && Gender == Gender.None) errors.Add("Le genre est obligatoire.");
      if (!isManager && HealthCardNeeded && HealthCard?.ValidatedByFamily != NonOui.Oui) errors.Add("La fiche sanitaire doit être remplie et validée.");
      if (!isManager && FoodCardNeeded && FoodCard?.ValidatedByFamily != NonOui.Oui) errors.Add("La fiche restauration doit être remplie et validée.");
      return errors.Select(x => prefix + x).ToList();
   }
}
