/*
 * Tests the family home modal, HomeErrorList and the API Particulier prompt. JSInterop is stubbed
 * to return a screen width before each render. The last test shows that this width chooses between
 * a narrow and a wide prompt layout.
 */
using AmiLite;
using AmiLite.Enums;
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class ProfileHomeTests : MaliceTestContext
{
   /// <summary>
   /// The Id values become the organisme option values, after an empty first option.
   /// </summary>
   private static readonly ObjetIdPlus[] Organismes = { new() { Id = 1, Str1 = "CAF" }, new() { Id = 2, Str1 = "MSA" } };

   /// <summary>
   /// Answers getScreenDimensions with the given width and a fixed height of 800.
   /// </summary>
   private void ScreenWidth(int width) => JSInterop.Setup<int[]>("getScreenDimensions").SetResult(new[] { width, 800 });

   [Fact]
   public void Modal_RefusesIncompleteHome_ThenSubmitsCompleteOne()
   {
      ScreenWidth(1200);
      var model = new FamilyProfile_HomeJson();
      FamilyProfile_HomeJson submitted = null;
      var cut = Render<Profile_Home_ModalUc>(p => p.Add(m => m.Model, model).Add(m => m.Organismes, Organismes)
         .Add(m => m.OnSubmit, h => submitted = h));

      cut.Find("form").Submit();
      Assert.Contains("Validation Impossible", cut.Find(".alert").TextContent);
      Assert.Contains("Le numéro d'allocataire est obligatoire.", cut.Find(".alert").TextContent);
      Assert.Null(submitted);

      Assert.Equal(new[] { "", "1", "2" }, cut.Find("select").QuerySelectorAll("option").Select(o => o.GetAttribute("value")));
      cut.Find("select").Change("1");
      // The organisme is stored as the option's string value, here "1".
      cut.Find("#Matricule").Change("1234567");
      cut.FindAll("select")[1].Change(nameof(Situation.Marie));
      cut.Find("form").Submit();

      Assert.Same(model, submitted);
      Assert.Equal(("1", "1234567", Situation.Marie), (model.Organisme, model.Matricule, model.Situation));
      Assert.Empty(cut.FindAll(".alert"));
   }

   /// <summary>
   /// With NoMatricule Non the allocataire number is required. With Oui a reason is required, and
   /// the CAF request date only when isCaf is true.
   /// </summary>
   [Theory]
   [InlineData(NonOui.Non, true, "", "", "Le numéro d'allocataire est obligatoire.|La situation familiale est obligatoire.")]
   [InlineData(NonOui.Oui, true, "", "", "Précisez pourquoi vous n'avez pas de numéro d'allocataire.|Précisez la date de votre demande à la CAF.|La situation familiale est obligatoire.")]
   [InlineData(NonOui.Oui, false, "Nouvel arrivant", "", "La situation familiale est obligatoire.")]
   public void HomeErrorList_FollowsNoMatriculeAndOrganisme(NonOui noMatricule, bool isCaf, string why, string date, string expected)
   {
      var home = new FamilyProfile_HomeJson { NoMatricule = noMatricule, NoMatriculeWhy = why, NoMatriculeDate = date };

      // The situation error comes last; passing false as the second argument drops it, which the
      // [..^1] slice checks.
      Assert.Equal(expected.Split('|'), home.HomeErrorList(isCaf, true));
      Assert.Equal(expected.Split('|')[..^1], home.HomeErrorList(isCaf, false));
   }

   [Theory]
   [InlineData(400, false)]
   [InlineData(1200, true)]
   public void ApiParticulierModal_OpensOnEmptyProfile_AndAsksTheApi(int width, bool wideLayout)
   {
      ScreenWidth(width);
      string askedCp = null;
      var cut = Render<Profile_HomeUc>(p => p.Add(m => m.Model, new FamilyProfile_HomeJson { ApiParticulier = true, Empty = true })
         .Add(m => m.Organismes, Organismes).Add(m => m.OnAskToApi, cp => askedCp = cp));

      // Only the 1200-pixel width shows the API Particulier officielle text.
      Assert.Equal(wideLayout, cut.Find(".modal").TextContent.Contains("API Particulier officielle"));
      cut.Find("#CP").Change("75011");
      cut.FindAll(".modal button").First(b => b.TextContent.Contains("Récupérer les informations")).Click();

      // The postcode typed in the modal reaches OnAskToApi, and the modal then closes.
      Assert.Equal("75011", askedCp);
      Assert.Empty(cut.FindAll(".modal"));
   }
}
