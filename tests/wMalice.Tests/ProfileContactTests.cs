/*
 * Tests the contact modal and the contact model's error list. The modal test fills every field
 * except the phone and checks that submission is refused. It then adds the phone and checks the
 * values land in ContactLink. The list test checks the five required-field messages in order and
 * the prefix the method adds.
 */
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;
using static wPostGet_All.FamilyProfile_wContact_Link;

namespace wMalice.Tests;

public class ProfileContactTests : MaliceTestContext
{
   [Fact]
   public void Modal_RefusesContactWithoutPhone_ThenSubmitsCompleteOne()
   {
      var model = new FamilyProfile_wContactJson { ShortGuid = "c1" };
      // submitted and closed change only through the component callbacks, so they show whether
      // OnSubmit and OnClose fired.
      FamilyProfile_wContactJson submitted = null;
      bool closed = false;
      var cut = Render<Profile_Contact_ModalUc>(p => p.Add(m => m.Model, model)
         .Add(m => m.ContactQualifs, new[] { new ObjetId("Grand-parent", 3), new ObjetId("Voisin", 7) })
         .Add(m => m.OnSubmit, c => submitted = c).Add(m => m.OnClose, () => closed = true));

      cut.Find("#contactname").Change("Martin");
      cut.Find("#contactfirstname").Change("Louise");
      // The first select holds the child right; its option values are ChildRightEnum member names.
      cut.FindAll("select")[0].Change(nameof(ChildRightEnum.Recuperer));
      // The qualification select uses the number given with each ContactQualifs entry as its
      // value; 7 ends up stored as Qualif.
      cut.Find("#contactqualif").Change("7");
      cut.Find("#commentaire").Change("Grand-mère paternelle");
      cut.Find("form").Submit();

      Assert.Equal("Le téléphone (Tel 1) du contact est obligatoire.", cut.Find(".alert p").TextContent.Trim());
      Assert.Null(submitted);

      cut.Find("#contacttel1").Change("0601020304");
      cut.Find("form").Submit();

      Assert.Same(model, submitted);
      // Right, qualification and comment go to ContactLink, not to the contact itself.
      Assert.Equal((ChildRightEnum.Recuperer, (int?)7, "Grand-mère paternelle"), (model.ContactLink.ChildRight, model.ContactLink.Qualif, model.ContactLink.Comment));
      Assert.Empty(cut.FindAll(".alert"));
      // Annuler fires OnClose.
      cut.FindAll("button").First(b => b.TextContent.Contains("Annuler")).Click();
      Assert.True(closed);
   }

   [Fact]
   public void wContactErrorList_RequiresWhatReachesTheContactAndTheirRights_WithPrefix()
   {
      var contact = new FamilyProfile_wContactJson();

      // The method adds " : " after the prefix itself, unlike ChildErrorList, where the caller
      // supplies it.
      Assert.Equal(new[]
      {
         "Contact 2 : Le nom du contact est obligatoire.",
         "Contact 2 : Le prénom du contact est obligatoire.",
         "Contact 2 : Le téléphone (Tel 1) du contact est obligatoire.",
         "Contact 2 : L'autorisation du contact est obligatoire.",
         "Contact 2 : La qualité du contact est obligatoire.",
      }, contact.wContactErrorList("Contact 2"));

      // Name, first name, phone, a child right and a qualification give an empty list; no comment
      // is required.
      contact = new FamilyProfile_wContactJson { Name = "Martin", Firstname = "Louise", Phone = "0601020304" };
      contact.ContactLink.ChildRight = ChildRightEnum.Urgence;
      contact.ContactLink.Qualif = 3;
      Assert.Empty(contact.wContactErrorList(""));
   }
}
