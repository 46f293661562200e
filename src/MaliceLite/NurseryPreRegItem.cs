namespace MaliceLite;

/// <summary>
/// Une question de la préinscription en crèche : son texte (HTML, %Child% = prénom de l'enfant), son libellé court du résumé, ses choix.
/// </summary>
public class NurseryPreRegItem
{
   /// <summary>
   /// Les questions, dans l'ordre du résumé. Les centaines font les parties du résumé : besoin (&lt; 30), situation professionnelle (&lt; 100),
   /// situation familiale (&lt; 210), demande (&lt; 500), manager (&gt;= 500). Les noms simples sont ceux de l'écran de la question.
   /// </summary>
   public enum NurseryPreRegItem_Key
   {
      _1_1_Childs = 10,
      _1_1_Childs_DateOfBirth = 11,
      _1_1_Childs_BeginDate = 12, Child = _1_1_Childs_BeginDate,
      _1_4_Assmat_Preference = 13, Structures = _1_4_Assmat_Preference,
      _1_2_Assmat_OnlyAssmat = 14, AssMatDate = _1_2_Assmat_OnlyAssmat,
      _1_2_Assmat_Town = 15, AssMatTown = _1_2_Assmat_Town,
      _1_3_Assmat_Type = 16, AssMatType = _1_3_Assmat_Type,
      _1_1_Childs_WishedDate = 17, BeginDate = _1_1_Childs_WishedDate,

      _2_1_Resp_Work = 30, RespWork = _2_1_Resp_Work,
      _2_1_Resp_Work_Town = 31, RespWorkTown = _2_1_Resp_Work_Town,
      _2_2_Conj = 40, Conj = _2_2_Conj,
      _2_2_Conj_Work = 41, ConjWork = _2_2_Conj_Work,
      _2_2_Conj_Work_Town = 42, ConjWorkTown = _2_2_Conj_Work_Town,
      _3_1_JobAsm = 50, JobTransfer = _3_1_JobAsm,
      _3_2_JobSoon = 51, JobSoon = _3_2_JobSoon,

      _4_1_Adoption = 100, Adoption = _4_1_Adoption,
      _4_2_Triplet = 101, Twins = _4_2_Triplet,
      _4_3_ParentMinor = 102, ParentMinor = _4_3_ParentMinor,
      _4_4_ChildHandicaped = 103, ChildHandicaped = _4_4_ChildHandicaped,
      _4_5_ChildSick = 104, ChildSick = _4_5_ChildSick,
      _4_6_ParentSick = 105, ParentSick = _4_6_ParentSick,
      _4_7_OtherSick = 106, OtherSick = _4_7_OtherSick,
      _4_8_OtherChildInTerritory = 107, OtherChildInTerritory = _4_8_OtherChildInTerritory,
      _4_9_OtherChildInSameStructure = 108, OtherChildInSameStruc = _4_9_OtherChildInSameStructure,
      _4_10_OtherChildInSameTown = 109, OtherChildInSameTown = _4_10_OtherChildInSameTown,
      _4_10_OtherChildInSameTown_Details = 110, OtherChildInDetails = _4_10_OtherChildInSameTown_Details,

      _5_1_Perisco = 210, Perisco = _5_1_Perisco,
      _5_3_Details = 220, Needs = _5_3_Details,
      _5_3_Details_2 = 221, NeedsDetails = _5_3_Details_2,
      _5_4_PartialReceptionMode = 230, PartialReception = _5_4_PartialReceptionMode,
      _5_5_CurrentReceptionMode = 240, ChildCurrentReceptionMode = _5_5_CurrentReceptionMode,
      _6_1_Current_Ok = 250, ChildCurrentReceptionModeOk = _6_1_Current_Ok,
      __6_2_New_PSchool = 260, SchoolSoon = __6_2_New_PSchool,
      __7_1_Asso = 270, Asso = __7_1_Asso,
      MailPubOK = 280,

      _9_1_Manager_Comment = 500, Manager_Comment = _9_1_Manager_Comment,
      _9_2_Manager_List = 501, Manager_SpecList = _9_2_Manager_List,
      _9_3_Manager_Score = 502, Manager_Score = _9_3_Manager_Score,
      _9_4_Manager_MedicInfo = 503, Manager_MedicInfo = _9_4_Manager_MedicInfo,
      _9_5_Manager_FuturePrice = 504, Manager_FuturePrice = _9_5_Manager_FuturePrice,
      Manager_DateCUpdated = 505,
   }

   public NurseryPreRegItem_Key ItemKey { get; set; }
   /// <summary>Le texte de la question (HTML).</summary>
   public string Question { get; set; }
   /// <summary>Le libellé court de la ligne du résumé (HTML).</summary>
   public string Msg { get; set; }
   /// <summary>Les choix proposés, séparés par des ";" (communes des assistant(e)s maternel(le)s).</summary>
   public string Other { get; set; }
}
