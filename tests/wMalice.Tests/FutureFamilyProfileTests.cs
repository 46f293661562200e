/*
 * Renders the future family profile on one responsible person and one child, counting
 * OnProfileChanged calls in changes. The tests add and remove a spouse, children and authorised
 * persons with the buttons, then check both the markup and the profile object, which the component
 * edits in place.
 */
using AmiLite;
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class FutureFamilyProfileTests : MaliceTestContext
{
   private static FamilyProfilesJson Profile() => new()
   {
      Entities = { new FamilyProfile_RespConjJson { Name = "MARTIN", Address1 = "8 Rue de la Paix", CP_ = "75002", Town = "Paris", Phone = "0601020304" } },
      Childs = { new FamilyProfile_ChildJson { Firstname = "Léa" } },
   };

   private int changes;

   private IRenderedComponent<FutureFamilyProfileUc> RenderProfile(FamilyProfilesJson profile)
   {
      // Gives the getScreenDimensions interop call a fixed 1280 by 800 answer.
      JSInterop.Setup<int[]>("getScreenDimensions").SetResult([1280, 800]);
      return Render<FutureFamilyProfileUc>(p => p
         .Add(c => c.FamilyProfile, profile)
         .Add(c => c.Organismes, new[] { new ObjetIdPlus { Id = 1, Str1 = "CAF" } })
         .Add(c => c.ContactQualifs, new[] { new ObjetId("Grand-parent", 1) })
         .Add(c => c.CurrentSeasonText, "2025-2026").Add(c => c.NextSeasonText, "2026-2027")
         .Add(c => c.OnProfileChanged, () => changes++));
   }

   [Fact]
   public void AddConjoint_CopiesAddress_AddChildAndContact_FieldChangeIsReported()
   {
      var profile = Profile();
      // One contact exists before rendering, so the add button later brings the list to two.
      profile.ContactList.ContactList.Add(new FamilyProfile_wContactJson());
      var cut = RenderProfile(profile);

      ClickButton(cut, "+ Ajouter un conjoint");
      Assert.Contains("Conjoint", cut.FindAll(".card-header label").Select(l => l.TextContent));
      Assert.DoesNotContain("+ Ajouter un conjoint", cut.Markup);
      // The second download icon is on the new spouse card and copies the first entity's address
      // into Entities[1].
      cut.InvokeAsync(() => cut.FindAll(".fa-download")[1].Click()).Wait();   // adresse du responsable
      Assert.Equal(("8 Rue de la Paix", "75002", "Paris"), (profile.Entities[1].Address1, profile.Entities[1].CP_, profile.Entities[1].Town));

      ClickButton(cut, "+ Ajouter un enfant");
      cut.WaitForAssertion(() => Assert.Contains("enfant 2", cut.FindAll(".card-header label").Select(l => l.TextContent)));
      Assert.Equal(2, profile.Childs.Count);

      ClickButton(cut, "+ Ajouter une personne autorisée");
      Assert.Equal(2, profile.ContactList.ContactList.Count);
      Assert.Contains("Personnes autorisées", cut.Markup);

      // Resets the count so only the name edit below counts: one edit, one call.
      changes = 0;
      cut.InvokeAsync(() => cut.FindAll("input").First(i => i.Id == "Profile_EntityConjName").Change("DURAND")).Wait();
      Assert.Equal("DURAND", profile.Entities[1].Name);
      Assert.Equal(1, changes);
   }

   [Fact]
   public void EmptyProfile_FilledProfile_AndAddRemoveLimits()
   {
      // Blank entries make an empty home; the filled profile has an address and QF 850, so it is
      // not empty.
      Assert.True(RenderProfile(new FamilyProfilesJson { Childs = { new() }, Entities = { new() } }).Instance.FamilyProfile.Home.Empty);
      var filled = Profile();
      filled.QF = 850;
      Assert.False(RenderProfile(filled).Instance.FamilyProfile.Home.Empty);

      var profile = Profile();
      profile.Entities.Add(new() { Role = AmiLite.Enums.ForWho.Conjoint });
      // With fifteen children and a spouse already present, neither add button is shown.
      for (int i = 1; i < 15; i++) profile.Childs.Add(new FamilyProfile_ChildJson());
      var cut = RenderProfile(profile);
      Assert.DoesNotContain("+ Ajouter un enfant", cut.Markup);
      Assert.DoesNotContain("+ Ajouter un conjoint", cut.Markup);

      // This contact is added after rendering, so Render is called to show its card before the two
      // removals.
      profile.ContactList.ContactList.Add(new FamilyProfile_wContactJson());
      cut.Render();
      ClickButton(cut, "Supprimer");   // le conjoint
      Assert.Single(profile.Entities);
      Assert.Contains("+ Ajouter un conjoint", cut.Markup);
      cut.InvokeAsync(() => cut.FindAll("button").Last(b => b.TextContent.Trim() == "Supprimer").Click()).Wait();   // la personne autorisée
      Assert.Empty(profile.ContactList.ContactList);
      Assert.DoesNotContain("Personnes autorisées", cut.Markup);
   }
}
