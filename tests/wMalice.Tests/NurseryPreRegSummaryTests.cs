/*
 * Renders the pre-registration summary with one question per key, each labelled with its numeric
 * value in brackets so rows can be found by key, and collects OnChange calls in Changes. Opening a
 * row shows a Modification modal; saving passes an edited copy to OnChange while Value itself
 * stays unchanged, and a failed check opens a second modal on top of it. UpdateFillError is also
 * called directly to check its per-key rules, and a theory covers when editing is refused.
 */
using AmiLite;
using AmiLite.Enums;
using Bunit;
using MaliceLite;
using pelroLin.NurseryPreReg;
using wPostGet_All;
using Xunit;
using Key = MaliceLite.NurseryPreRegItem.NurseryPreRegItem_Key;

namespace wMalice.Tests;

public class NurseryPreRegSummaryTests : MaliceTestContext
{
   /// <summary>
   /// Distinct keeps one item per enum value if several names share it; Msg carries that value,
   /// such as [220] for the row whose textarea edits Needs.
   /// </summary>
   private static readonly NurseryPreRegItem[] Questions = Enum.GetValues<Key>().Distinct().Order()
      .Select(k => new NurseryPreRegItem { ItemKey = k, Msg = $"[{(int)k}]", Question = "Question " + k }).ToArray();
   private static readonly NurseryPreRegStructureJson[] StructuresAll =
      [new() { Id = 11, Name = "Crèche Les Lutins" }, new() { Id = 21, Name = "Mme Martin", StructureTown = "Rennes", Assmat = NonOui.Oui }];
   /// <summary>
   /// Six months ahead; it is both the earliest allowed begin date and the default BeginDate, so
   /// one day earlier counts as past the limit.
   /// </summary>
   private static readonly DateTime BeginDateMin = DateTime.Today.AddMonths(6);

   private readonly NurseryPreRegJson Value = new() { Id = 7, ChildId = 5, SelectedStructures = [11], BeginDate = BeginDateMin, Needs = "Lundi au vendredi" };
   private readonly List<NurseryPreRegJson> Changes = new();
   private IRenderedComponent<NurseryPreRegSummary_UC> cut;

   private void RenderSummary(bool isManager = false)
   {
      // The component asks JS for the screen size, so the call is given a fixed answer.
      JSInterop.Setup<int[]>("getScreenDimensions").SetResult([1280, 800]);
      cut = Render<NurseryPreRegSummary_UC>(p => p.Add(x => x.Value, Value).Add(x => x.PreRegQuestions, Questions).Add(x => x.StructuresAll, StructuresAll)
         .Add(x => x.ChildsAll, [new ObjetIdPlus { Id = 5, Str1 = "Léa", Str3 = "Léa", Date1 = new DateTime(2025, 3, 1) }]).Add(x => x.ManagerQuestionsAll, [])
         .Add(x => x.BeginDateMode, 1).Add(x => x.BeginDateMin, BeginDateMin).Add(x => x.IsManager, isManager)
         .Add(x => x.OnChange, v => Changes.Add(v)));
   }

   private void OpenRow(string msg) => cut.FindAll("tr").First(tr => tr.TextContent.Contains(msg)).Click();
   private void ClickButton(string text) => cut.FindAll("button").First(b => b.TextContent.Contains(text)).Click();
   private string ModalText(string header) => cut.FindAll(".modal").FirstOrDefault(m => m.QuerySelector(".modal-title").TextContent == header)?.TextContent;

   [Fact]
   public void EditNeeds_SaveRaisesOnChange_BadAnswerKeepsModal_CancelKeepsValue()
   {
      RenderSummary();

      OpenRow("[220]");
      cut.Find("textarea").Change("Mardi et jeudi");
      ClickButton("Enregistrer");
      // OnChange receives a copy holding the new needs while Value keeps the old text, and a
      // reminder to save the form is shown.
      cut.WaitForAssertion(() => Assert.Equal("Mardi et jeudi", Assert.Single(Changes).Needs));
      Assert.Equal("Lundi au vendredi", Value.Needs);
      Assert.Contains("N'oubliez-pas d'enregister la fiche...", ModalText("Demande d'accueil"));
      ClickButton("Fermer");

      OpenRow("[220]");
      // An empty answer is refused: the error modal opens while the edit modal stays; after
      // closing both, the row still shows the text saved by the first edit.
      cut.Find("textarea").Change("");
      ClickButton("Enregistrer");
      cut.WaitForAssertion(() => Assert.Contains("Merci de décrire vos besoins.", ModalText("Demande d'accueil")));
      Assert.NotNull(ModalText("Modification"));
      ClickButton("Fermer");
      ClickButton("Annuler");

      Assert.Null(ModalText("Modification"));
      Assert.Contains("Mardi et jeudi", cut.FindAll("tr").First(tr => tr.TextContent.Contains("[220]")).TextContent);

      // Ticking a structure then cancelling raises no further OnChange and leaves the row without
      // that structure.
      OpenRow("[13]");
      cut.FindAll(".modal li").First(li => li.TextContent.Contains("Mme Martin")).QuerySelector("input").Click();
      ClickButton("Annuler");
      Assert.Single(Changes);
      Assert.DoesNotContain("Mme Martin", cut.FindAll("tr").First(tr => tr.TextContent.Contains("[13]")).TextContent);
   }

   [Fact]
   public void UpdateFillError_ChecksTheAnswerOfTheQuestion()
   {
      // Builds an accepted request, applies one change and returns the error text for the given
      // key; an empty string means accepted.
      string Error(Key key, Action<NurseryPreRegJson> set, bool isManager = false)
      {
         var value = new NurseryPreRegJson { ChildId = 5, SelectedStructures = [11], BeginDate = BeginDateMin, Needs = "Lundi" };
         set(value);
         return value.UpdateFillError(new NurseryPreRegItem { ItemKey = key }, 1, BeginDateMin, isManager, false, true, StructuresAll).Result;
      }

      Assert.Equal("", Error(Key._1_1_Childs_WishedDate, v => { }));
      // A begin date before BeginDateMin is refused for a family, accepted for a manager, and
      // accepted when the only choice is the childminder 21.
      Assert.StartsWith("La date d'accueil souhaitée doit être au plus tôt le", Error(Key._1_1_Childs_WishedDate, v => v.BeginDate = DateTime.Today));
      Assert.Equal("", Error(Key._1_1_Childs_WishedDate, v => v.BeginDate = DateTime.Today, isManager: true));
      Assert.Equal("", Error(Key._1_1_Childs_WishedDate, v => { v.SelectedStructures = [21]; v.BeginDate = DateTime.Today; }));
      // With no choice the childminder preference is refused; for the town question a nursery plus
      // a childminder is refused and a nursery alone accepted.
      Assert.NotEqual("", Error(Key._1_4_Assmat_Preference, v => v.SelectedStructures = []));
      Assert.NotEqual("", Error(Key._1_2_Assmat_Town, v => v.SelectedStructures = [11, 21]));
      Assert.Equal("", Error(Key._1_2_Assmat_Town, v => v.SelectedStructures = [11]));
      // A typed fragment without a looked-up code is refused; a code with its label is accepted.
      Assert.NotEqual("", Error(Key._2_1_Resp_Work_Town, v => { v.RespWork = NonOui.Oui; v.RespWorkTown = v.RespWorkTownStr = "Tou"; }));
      Assert.Equal("", Error(Key._2_1_Resp_Work_Town, v => { v.RespWork = NonOui.Oui; v.RespWorkTown = "31555"; v.RespWorkTownStr = "TOULOUSE (31000)"; }));
      Assert.NotEqual("", Error(Key._4_10_OtherChildInSameTown_Details, v => v.OtherChildInSameTown = NonOui.Oui));
      Assert.NotEqual("", Error(Key._5_3_Details, v => v.Needs = " "));
   }

   [Theory]
   [InlineData(false, false, false, "[220]", "car elle n'est plus valide")]
   [InlineData(true, false, true, "[220]", "vous devez changer la date de début souhaitée")]
   [InlineData(true, false, true, "Date d'accueil souhaitée", null)]
   [InlineData(true, true, true, "[220]", null)]
   public void Edit_IsRefusedForAnInvalidRequest_OrAFamilyPastTheBeginDateLimit(bool valid, bool isManager, bool beginDatePast, string row, string refusal)
   {
      // An invalid request cannot be edited; for a valid one, a family past the begin-date limit
      // may open only the wished-date row, while a manager may open any row.
      Value.Valid = valid;
      if (beginDatePast) Value.BeginDate = BeginDateMin.AddDays(-1);
      RenderSummary(isManager);

      OpenRow(row);

      // Editing is allowed exactly when no refusal is expected, shown by the Modification modal
      // being present.
      Assert.Equal(refusal == null, ModalText("Modification") != null);
      if (refusal != null) Assert.Contains(refusal, ModalText("Demande d'accueil"));
   }
}
