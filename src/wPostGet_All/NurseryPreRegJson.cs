using AmiLite;
using AmiLite.Enums;
using MaliceLite;
using Key = MaliceLite.NurseryPreRegItem.NurseryPreRegItem_Key;

namespace wPostGet_All;

/// <summary>
/// Une demande de préinscription en crèche : les réponses de la famille et les données du manager.
/// </summary>
public class NurseryPreRegJson
{
   public int Id { get; set; }
   /// <summary>Faux : la demande n'est plus valide (plus modifiable).</summary>
   public bool Valid { get; set; } = true;
   /// <summary>Vrai : la demande est close.</summary>
   public bool Closed { get; set; }
   /// <summary>&gt; 0 : la demande est reportée à cette commission.</summary>
   public int CommissionNextId { get; set; }
   /// <summary>Les points calculés de la demande.</summary>
   public int Score { get; set; }
   public DateTime DateC { get; set; }
   /// <summary>Date réelle de création, corrigée par le manager (MinValue : non corrigée).</summary>
   public DateTime DateCUpdated { get; set; }

   #region Besoin
   public int ChildId { get; set; }
   /// <summary>Les structures choisies (Id), par ordre de préférence.</summary>
   public List<int> SelectedStructures { get; set; } = new();
   public DateTime AssMatDate { get; set; }
   /// <summary>Les communes souhaitées pour l'assistant(e) maternel(le), séparées par des ";".</summary>
   public string AssMatTown { get; set; }
   public AssMatTypeEnum AssMatType { get; set; }
   public DateTime BeginDate { get; set; }
   #endregion

   #region Situation professionnelle
   public NonOui RespWork { get; set; }
   /// <summary>Code INSEE de la commune choisie (le texte saisi tant qu'aucune n'est choisie).</summary>
   public string RespWorkTown { get; set; }
   /// <summary>La commune telle qu'affichée : "VILLE (code postal)".</summary>
   public string RespWorkTownStr { get; set; }
   public NonOui Conj { get; set; }
   public NonOui ConjWork { get; set; }
   public string ConjWorkTown { get; set; }
   public string ConjWorkTownStr { get; set; }
   public NonOui JobTransfer { get; set; }
   public NonOui JobSoon { get; set; }
   #endregion

   #region Situation familiale
   public NonOui Adoption { get; set; }
   public NonOui Twins { get; set; }
   public NonOui ParentMinor { get; set; }
   public NonOui ChildHandicaped { get; set; }
   public NonOui ChildSick { get; set; }
   public NonOui ParentSick { get; set; }
   public NonOui OtherSick { get; set; }
   public NonOui OtherChildInTerritory { get; set; }
   public NonOui OtherChildInSameStruc { get; set; }
   public NonOui OtherChildInSameTown { get; set; }
   public string OtherChildInDetails { get; set; }
   #endregion

   #region Demande
   public NonOui Perisco { get; set; }
   public string Needs { get; set; }
   public string NeedsDetails { get; set; }
   public NonOui PartialReception { get; set; }
   public ReceptionMode ChildCurrentReceptionMode { get; set; }
   public NonOui ChildCurrentReceptionModeOk { get; set; }
   public string SchoolSoon { get; set; }
   public string Asso { get; set; }
   public NonOui MailPubOK { get; set; }
   #endregion

   #region Manager
   public string Manager_Comment { get; set; }
   public List<Base_StrInt> Manager_SpecList { get; set; } = new();
   public int Manager_Score { get; set; }
   public string Manager_MedicInfo { get; set; }
   public double Manager_FuturePrice { get; set; }
   #endregion

   /// <summary>Une copie à modifier : les listes sont copiées, la demande reste intacte tant que la copie n'est pas retenue.</summary>
   public NurseryPreRegJson Clone()
   {
      var clone = (NurseryPreRegJson)MemberwiseClone();
      clone.SelectedStructures = SelectedStructures?.ToList();
      clone.Manager_SpecList = Manager_SpecList?.ToList();
      return clone;
   }

   /// <summary>Les structures choisies, par ordre de préférence.</summary>
   public IEnumerable<NurseryPreRegStructureJson> localSelectedStructuresJson(NurseryPreRegStructureJson[] structuresAll)
      => SelectedStructures.Join(structuresAll, id => id, s => s.Id, (id, s) => s);

   /// <summary>
   /// L'erreur de la réponse à la question (HTML), vide si elle est bonne. La date d'accueil d'une famille (beginDateMode &gt; 0)
   /// ne peut précéder beginDateMin, ou aujourd'hui quand le seul choix est un(e) assistant(e) maternel(le).
   /// </summary>
   public Task<string> UpdateFillError(NurseryPreRegItem question, int beginDateMode, DateTime beginDateMin, bool isManager, bool isNew, bool conjExistInDB, NurseryPreRegStructureJson[] structuresAll)
   {
      var selected = localSelectedStructuresJson(structuresAll).ToList();
      bool assMat = selected.Any(x => x.Assmat == NonOui.Oui);
      DateTime dateMin = assMat && SelectedStructures.Count == 1 ? DateTime.Today : beginDateMin;
      string error = question.ItemKey switch
      {
         Key._1_1_Childs_BeginDate when ChildId <= 0 => "Merci de choisir l'enfant concerné.",
         Key._1_4_Assmat_Preference when selected.Count == 0 || selected.Count != SelectedStructures.Count => "Merci de choisir au moins une structure.",
         Key._1_4_Assmat_Preference when selected.Count > 3 => "Vous ne pouvez pas sélectionner plus de 3 choix.",
         Key._1_2_Assmat_OnlyAssmat when assMat && AssMatDate == DateTime.MinValue => "Merci d'indiquer la date du besoin chez l'assistant(e) maternel(le).",
         Key._1_2_Assmat_Town when assMat && string.IsNullOrEmpty(AssMatTown) => "Merci de choisir au moins une commune.",
         Key._1_1_Childs_WishedDate when BeginDate == DateTime.MinValue => "Merci d'indiquer la date d'accueil souhaitée.",
         Key._1_1_Childs_WishedDate when !isManager && beginDateMode > 0 && BeginDate < dateMin => $"La date d'accueil souhaitée doit être au plus tôt le {dateMin.ToShortDateString()}.",
         Key._2_1_Resp_Work_Town when RespWork == NonOui.Oui && !TownPicked(RespWorkTown, RespWorkTownStr) => "Merci de choisir votre commune de travail dans la liste.",
         Key._2_2_Conj when Conj == NonOui.Oui && !conjExistInDB => "Merci de renseigner les coordonnées de votre conjoint dans votre profil.",
         Key._2_2_Conj_Work_Town when ConjWork == NonOui.Oui && !TownPicked(ConjWorkTown, ConjWorkTownStr) => "Merci de choisir la commune de travail de votre conjoint dans la liste.",
         Key._4_10_OtherChildInSameTown_Details when (OtherChildInTerritory == NonOui.Oui || OtherChildInSameStruc == NonOui.Oui || OtherChildInSameTown == NonOui.Oui) && string.IsNullOrWhiteSpace(OtherChildInDetails)
            => "Merci de préciser les autres enfants (prénom, structure ou commune).",
         Key._5_3_Details when string.IsNullOrWhiteSpace(Needs) => "Merci de décrire vos besoins.",
         _ => "",
      };
      return Task.FromResult(error);
   }

   /// <summary>Une commune choisie dans la liste : son code, différent du texte affiché ; une saisie non choisie met le texte dans les deux.</summary>
   private static bool TownPicked(string town, string townStr) => !string.IsNullOrEmpty(town) && town != townStr;
}
