using AmiLite;
using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Le foyer de la famille : organisme, numéro d'allocataire (ou pourquoi il manque) et situation.
/// </summary>
public class FamilyProfile_HomeJson
{
   /// <summary>Identifiant de l'organisme choisi (Id d'un ObjetIdPlus, en texte).</summary>
   public string Organisme { get; set; }
   /// <summary>Numéro d'allocataire.</summary>
   public string Matricule { get; set; }
   public NonOui NoMatricule { get; set; }
   public string NoMatriculeWhy { get; set; }
   /// <summary>Date de la demande faite à la CAF.</summary>
   public string NoMatriculeDate { get; set; }
   /// <summary>Démarches entamées (facultatif).</summary>
   public string NoMatriculeMotif { get; set; }
   public Situation Situation { get; set; }
   /// <summary>L'API Particulier est proposée au client.</summary>
   public bool ApiParticulier { get; set; }
   /// <summary>Le profil de la famille n'est pas encore rempli.</summary>
   public bool Empty { get; set; }

   #region sérialisation
   public bool ShouldSerializeMatricule() => !string.IsNullOrEmpty(Matricule);
   public bool ShouldSerializeNoMatricule() => NoMatricule != NonOui.Non;
   public bool ShouldSerializeNoMatriculeWhy() => !string.IsNullOrEmpty(NoMatriculeWhy);
   public bool ShouldSerializeNoMatriculeDate() => !string.IsNullOrEmpty(NoMatriculeDate);
   public bool ShouldSerializeNoMatriculeMotif() => !string.IsNullOrEmpty(NoMatriculeMotif);
   public bool ShouldSerializeSituation() => Situation != Situation.NonRenseignee;
   #endregion

   /// <summary>L'organisme choisi parmi orgs, ou null.</summary>
   public ObjetIdPlus SelectedOrg(ObjetIdPlus[] orgs) => orgs?.FirstOrDefault(o => o.Id.ToString() == Organisme);

   /// <summary>
   /// Les erreurs du foyer. Sans numéro d'allocataire, il faut dire pourquoi et, quand l'organisme est la CAF, la date de la demande.
   /// </summary>
   /// <param name="isCaf">L'organisme choisi est la CAF (Id 1).</param>
   /// <param name="situationRequired">La situation doit être choisie.</param>
   public List<string> HomeErrorList(bool isCaf, bool situationRequired)
   {
      var errors = new List<string>();
      if (NoMatricule == NonOui.Oui)
      {
         if (string.IsNullOrWhiteSpace(NoMatriculeWhy))
            errors.Add("Précisez pourquoi vous n'avez pas de numéro d'allocataire.");
         if (isCaf && string.IsNullOrWhiteSpace(NoMatriculeDate))
            errors.Add("Précisez la date de votre demande à la CAF.");
      }
      else if (string.IsNullOrWhiteSpace(Matricule))
         errors.Add("Le numéro d'allocataire est obligatoire.");
      if (situationRequired && Situation == Situation.NonRenseignee)
         errors.Add("La situation familiale est obligatoire.");
      return errors;
   }
}
