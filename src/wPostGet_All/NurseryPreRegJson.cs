using AmiLite;
using AmiLite.Enums;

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
}
