/*
 * Renders the childminder profile on a model and counts OnProfileChanged calls. Picking an address
 * suggestion must fill three fields, and the approval checkbox must set AgreementOk and reveal the
 * number field once a count is entered.
 */
using AmiLite.Enums;
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class ChildminderProfileTests : MaliceTestContext
{
   [Fact]
   public void AddressSuggestionPick_FillsFields_ApprovalObtenu_ShowsItsFields_ChangesAreReported()
   {
      var model = new ChildminderProfileJson { Name = "Durand", Firstname = "Anne", Mail = "anne.durand@exemple.fr" };
      int changes = 0;
      var cut = Render<ChildminderProfileUc>(p => p
         .Add(c => c.Model, model)
         .Add(c => c.OnProfileChanged, () => changes++));

      cut.FindAll("input[type=search]")[0].Input("27 rue des");
      cut.WaitForAssertion(() => Assert.Equal("27 Rue des Lilas - 44000 - Nantes", cut.Find(".list-group button").TextContent));
      ProfileEntityTests.Pick(cut, 0);
      Assert.Equal(("27 Rue des Lilas", "44000", "Nantes"), (model.Address1, model.CP_, model.Town));
      // The pick raises OnProfileChanged twice, and the approval checkbox makes it three.
      Assert.Equal(2, changes);

      Assert.Empty(cut.FindAll("#agrnb"));
      cut.Find("#agrprogress").Change(true);
      Assert.Equal(NonOui.Oui, model.AgreementOk);
      Assert.Equal(3, changes);
      cut.Find("#agr").Change("3");
      Assert.Equal(3, model.Agreement);
      Assert.NotNull(cut.Find("#agrnb"));
   }
}
