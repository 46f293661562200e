/*
 * Renders one pre-registration question inside an EditForm bound to a shared NurseryPreRegJson,
 * then checks how each kind of question writes back into that model. RenderQuestion builds the
 * question item from a key and optional Other text, and turns manager mode on whenever a manager
 * question list is passed. The tests cover the work-town lookup, the holiday sentences appended to
 * the needs text, moving manager questions between the chosen and available lists, and ticking
 * towns kept in a semicolon-separated string.
 */
using AmiLite;
using Bunit;
using MaliceLite;
using Microsoft.AspNetCore.Components.Forms;
using pelroLin.NurseryPreReg;
using wPostGet_All;
using Xunit;
using static MaliceLite.NurseryPreRegItem;

namespace wMalice.Tests;

public class NurseryPreRegQuestionTests : MaliceTestContext
{
   /// <summary>
   /// Shared by the render and the assertions; ChildId 5 matches the single child passed to the
   /// component.
   /// </summary>
   private readonly NurseryPreRegJson Value = new() { ChildId = 5 };

   /// <summary>La question dans son formulaire, comme dans la modale de modification du résumé.</summary>
   private IRenderedComponent<EditForm> RenderQuestion(NurseryPreRegItem_Key key, Base_StrInt[] managerQuestions = null, string other = null) =>
      Render<EditForm>(p => p.Add(f => f.Model, Value).Add<NurseryPreRegQuestion_UC, EditContext>(f => f.ChildContent, _ => q => q
         .Add(x => x.Value, Value).Add(x => x.PreRegQuestion, new NurseryPreRegItem { ItemKey = key, Question = "<b>Question</b>", Other = other })
         .Add(x => x.ChildsAll, [new ObjetIdPlus { Id = 5, Str1 = "Léa", Str3 = "Léa" }]).Add(x => x.StructuresAll, [])
         .Add(x => x.ManagerQuestionsAll, managerQuestions).Add(x => x.IsManager, managerQuestions != null)));

   [Fact]
   public void WorkTown_ThreeLettersListsTowns_PickStoresCodeAndLabel()
   {
      var cut = RenderQuestion(NurseryPreRegItem_Key.RespWorkTown);

      // Two letters must produce no suggestions; the third letter starts the lookup, whose results
      // arrive asynchronously.
      cut.Find("input").Input("To");
      Assert.Empty(cut.FindAll(".list-group button"));
      cut.Find("input").Input("Tou");
      cut.WaitForAssertion(() => Assert.Equal(["TOULOUSE (31000)", "TOURS (37000)"], cut.FindAll(".list-group button").Select(b => b.TextContent).Order()));
      cut.InvokeAsync(() => cut.FindAll(".list-group button").First(b => b.TextContent == "TOULOUSE (31000)").Click()).Wait();

      // Picking a suggestion stores the town code in RespWorkTown and the displayed label in
      // RespWorkTownStr, then empties the list.
      cut.WaitForAssertion(() => Assert.Equal(("31555", "TOULOUSE (31000)"), (Value.RespWorkTown, Value.RespWorkTownStr)));
      Assert.Empty(cut.FindAll(".list-group button"));
   }

   [Fact]
   public void NeedsDetails_HolidayButtonsAddThenRemoveTheirSentence()
   {
      Value.NeedsDetails = "Lundi au vendredi";
      var cut = RenderQuestion(NurseryPreRegItem_Key.NeedsDetails);

      // Trace: button 1 appends its alternate-week sentence on a new line; button 0 appends the
      // out-of-holidays sentence; button 1 again removes its own sentence, leaving only the
      // second.
      cut.FindAll("button")[1].Click();
      Assert.Equal("Lundi au vendredi\r\n- 1 semaine sur 2 lors des vacances scolaires", Value.NeedsDetails);
      cut.FindAll("button")[0].Click();
      cut.FindAll("button")[1].Click();
      Assert.Equal("Lundi au vendredi\r\n- Hors vacances scolaires", Value.NeedsDetails);
      // The textarea value uses \n line endings while the model keeps \r\n, so the model text is
      // normalised before comparing.
      Assert.Equal(Value.NeedsDetails.ReplaceLineEndings("\n"), cut.Find("textarea").GetAttribute("value"));
   }

   [Fact]
   public void ManagerSpecList_AddAndRemoveMoveQuestionsBetweenLists()
   {
      Base_StrInt late = new() { Str = "Dossier tardif", Int = 1 }, urgent = new() { Str = "Urgence sociale", Int = 3 };
      Value.Manager_SpecList = [new() { Str = "Urgence sociale", Int = 3 }];
      var cut = RenderQuestion(NurseryPreRegItem_Key.Manager_SpecList, [late, urgent]);
      // Manager mode lists only the questions not yet chosen: the late-file one, shown with its
      // points.
      Assert.Equal("Dossier tardif (1 point)", cut.Find(".list-group-item .flex-grow-1").TextContent.Trim());

      // Ticking it appends it after the entry already chosen, and no unchosen question remains to
      // tick.
      cut.Find("input[type=checkbox]").Click();
      Assert.Equal(["Urgence sociale", "Dossier tardif"], Value.Manager_SpecList.Select(x => x.Str));
      Assert.Empty(cut.FindAll("input[type=checkbox]"));

      // The remove button drops the entry from the model, and the question returns to the list of
      // choices with its 3 points.
      cut.Find(".fa-times").ParentElement.Click();
      Assert.Equal(["Dossier tardif"], Value.Manager_SpecList.Select(x => x.Str));
      Assert.Contains("Urgence sociale (3 points)", cut.Find("ul.list-group:not(.list-group-flush.mb-3)").TextContent);
   }

   [Fact]
   public void AssMatTown_TicksOnlyTheTownsOfTheList()
   {
      Value.AssMatTown = "Rennes-Est";
      // Other holds the offered towns separated by semicolons; only the town already stored starts
      // ticked.
      var cut = RenderQuestion(NurseryPreRegItem_Key.AssMatTown, other: "Rennes;Rennes-Est");
      Assert.Equal([false, true], cut.FindAll("input[type=checkbox]").Select(c => c.HasAttribute("checked")));

      cut.FindAll("input[type=checkbox]")[0].Click();
      // Ticking a town appends it after the towns already stored, with the same separator.
      Assert.Equal("Rennes-Est;Rennes", Value.AssMatTown);
      Assert.Equal([true, true], cut.FindAll("input[type=checkbox]").Select(c => c.HasAttribute("checked")));
   }
}
