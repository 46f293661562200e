/*
 * Exercises the child profile modal and the child model helpers with bUnit. The modal tests render
 * through a shared helper whose callbacks store the submitted child and the requested
 * schools-and-needs season in fields. They then drive the form and assert on the markup and on
 * those fields. The other tests call ChildErrorList and Summary_SchoolAndNeeds directly on
 * children built in memory. Complete supplies a child that yields no errors for a non-manager.
 */
using AmiLite.Enums;
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class ProfileChildTests : MaliceTestContext
{
   /// <summary>
   /// Set only by the OnSubmit callback wired in RenderModal, so a null value shows the modal
   /// refused to submit; xUnit builds a new instance per test, so it starts null in each one.
   /// </summary>
   private FamilyProfile_ChildJson submitted;
   /// <summary>
   /// Captured from OnButtonSchoolsAndNeedsClick; it carries both the child and the season the
   /// button asked for.
   /// </summary>
   private FamilyProfile_ChildAndSeason asked;

   /// <summary>
   /// Passes a fixed family name so tests can check that the name gets copied to the child;
   /// isManager is forwarded because the manager test shows it lets an incomplete child through.
   /// </summary>
   private IRenderedComponent<Profile_Child_ModalUc> RenderModal(FamilyProfile_ChildJson child, bool isManager = false) =>
      Render<Profile_Child_ModalUc>(p => p.Add(c => c.FamilyProfile_Child, child).Add(c => c.EntityFamilyName, "MARTIN").Add(c => c.IsManager, isManager)
         .Add(c => c.HideNeeds, false).Add(c => c.ButtonNeedsText, "2025-2026")
         .Add(c => c.OnSubmit, c => submitted = c).Add(c => c.OnButtonSchoolsAndNeedsClick, s => asked = s));

   [Fact]
   public void Modal_ShowsErrors_ThenSubmitsTheCompletedChild()
   {
      var child = new FamilyProfile_ChildJson();
      var cut = RenderModal(child);
      // On an empty child the needs button carries the disabled attribute.
      Assert.True(cut.Find("button.btn-outline-primary").HasAttribute("disabled"));   // Inscriptions 2025-2026

      // Submitting the empty child must show the error block and leave submitted null.
      cut.Find("form").Submit();
      Assert.Contains("Validation Impossible", cut.Markup);
      Assert.Contains("Le prénom est obligatoire.", cut.Markup);
      Assert.Null(submitted);

      // The button beside the name field fills the name from EntityFamilyName, as the later check
      // that child.Name is MARTIN shows.
      cut.Find("#Child_Name1 ~ button").Click();
      cut.Find("#Child_Firstname1").Change("Léa");
      // Date inputs take the yyyy-MM-dd format; four years back gives an age below the range where
      // the out-alone question appears.
      cut.Find("input[type=date]").Change(DateTime.Today.AddYears(-4).ToString("yyyy-MM-dd"));
      cut.Find("#girl1").Change("Girl");
      cut.Find("button.btn-outline-primary").Click();
      // The needs button hands back the same child instance together with the current season.
      Assert.Equal((child, CurrentNextPrevSeason.Current), (asked.Child, asked.Season));
      cut.Find("form").Submit();

      // OnSubmit receives the very instance passed in, so the modal edits the caller's object.
      Assert.Same(child, submitted);
      Assert.Equal(("MARTIN", Gender.Girl), (child.Name, child.Gender));
      Assert.DoesNotContain("Validation Impossible", cut.Markup);
   }

   [Fact]
   public void Manager_SubmitsAnIncompleteChild()
   {
      // For a manager the error block still shows, yet OnSubmit is still called.
      var cut = RenderModal(new FamilyProfile_ChildJson(), isManager: true);
      cut.Find("form").Submit();
      Assert.Contains("Validation Impossible", cut.Markup);
      Assert.NotNull(submitted);
   }

   [Fact]
   public void Cards_ShowTheirOwnState_AndOpenTheirForm()
   {
      var child = Complete();
      // Both cards are needed but only the health card is validated by the family; that card
      // offers Modifier, the food card offers Remplir, and two spans still read the pending label.
      child.HealthCardNeeded = child.FoodCardNeeded = true;
      child.HealthCard.ValidatedByFamily = NonOui.Oui;
      // Rendered directly so that HideHealthAndFood can be set to false.
      var cut = Render<Profile_Child_ModalUc>(p => p.Add(c => c.FamilyProfile_Child, child).Add(c => c.HideHealthAndFood, false));
      Assert.Contains("Modifier la fiche sanitaire", cut.Markup);
      Assert.Contains("Remplir la fiche restauration", cut.Markup);
      Assert.Equal(2, cut.FindAll("span").Count(s => s.TextContent == "En attente de remplissage !"));

      // Clicking the food card button opens a modal holding the meals form.
      cut.FindAll("button").First(b => b.TextContent.Contains("la fiche restauration")).Click();
      Assert.Contains("Renseignements concernant les repas", cut.Find(".modal").TextContent);
   }

   [Fact]
   public void UnbornTick_NamesBebe_AndAsksAnEstimatedDate()
   {
      var child = new FamilyProfile_ChildJson();
      var cut = RenderModal(child);
      // Ticking the first checkbox sets the first name to Bébé and Unborn to Oui, makes the first
      // name read-only and switches the date label to an estimated date.
      cut.Find("input[type=checkbox]").Change(true);
      Assert.Equal(("Bébé", NonOui.Oui), (child.Firstname, child.Unborn));
      Assert.True(cut.Find("#Child_Firstname1").HasAttribute("readonly"));
      Assert.Contains("Date de naissance estimée", cut.Markup);
      Assert.Contains("3ème mois de grossesse", cut.Markup);
   }

   [Theory]
   [InlineData(5, false)]
   [InlineData(10, true)]
   [InlineData(16, false)]
   public void OutAlone_AskedBetween6And16(int age, bool asked)
   {
      // Ages 5, 10 and 16 fall below, inside and at the top edge of the range: only 10 shows the
      // out-alone control, and the other two show the not-needed label instead.
      var cut = RenderModal(new FamilyProfile_ChildJson { BirthDate = DateTime.Today.AddYears(-age) });
      Assert.Equal(asked, cut.FindAll("#Outalone11").Count == 1);
      Assert.Equal(!asked, cut.Markup.Contains("(non nécessaire)"));
   }

   /// <summary>
   /// A child with name, first name, birth date and gender set; the Errors data shows this is
   /// enough for a non-manager.
   /// </summary>
   private static FamilyProfile_ChildJson Complete() => new() { Name = "MARTIN", Firstname = "Léa", BirthDate = new DateTime(2020, 5, 1), Gender = Gender.Girl };

   /// <summary>
   /// Each row holds a child, the manager flag and the expected messages without their prefix. An
   /// unborn child needs a future estimated date and no gender. A needed health card that is not
   /// validated is an error for a non-manager, while a manager gets none.
   /// </summary>
   public static TheoryData<FamilyProfile_ChildJson, bool, string[]> Errors => new()
   {
      { new(), false, ["Le nom est obligatoire.", "Le prénom est obligatoire.", "La date de naissance est obligatoire.", "Le genre est obligatoire."] },
      { Complete(), false, [] },
      { new() { Name = "M", Firstname = "Bébé", Unborn = NonOui.Oui, BirthDate = DateTime.Today.AddDays(-1) }, false, ["La date de naissance estimée doit être à venir."] },
      { new() { Name = "M", Firstname = "Bébé", Unborn = NonOui.Oui, BirthDate = DateTime.Today.AddMonths(5) }, false, [] },
      { new() { Name = "M", Firstname = "L", BirthDate = new DateTime(2020, 5, 1), Gender = Gender.Boy, HealthCardNeeded = true, FoodCardNeeded = true,
           FoodCard = new() { ValidatedByFamily = NonOui.Oui } }, false, ["La fiche sanitaire doit être remplie et validée."] },
      { new() { Name = "M", Firstname = "L", BirthDate = new DateTime(2020, 5, 1), Gender = Gender.Boy, HealthCardNeeded = true, FoodCardNeeded = true }, true, [] },
   };

   /// <summary>
   /// The prefix is prepended as given, trailing separator included, so the caller supplies " : "
   /// itself.
   /// </summary>
   [Theory, MemberData(nameof(Errors))]
   public void ChildErrorList_NamesEachMissingField(FamilyProfile_ChildJson child, bool isManager, string[] expected) =>
      Assert.Equal(expected.Select(x => "Enfant 1 : " + x), child.ChildErrorList("Enfant 1 : ", isManager));

   [Fact]
   public void Summary_SchoolAndNeeds_CurrentWithSpans_NextInline()
   {
      var child = Complete();
      child.ProfileSchool = new() { School = 3, SchoolName = "Jules Ferry > CP" };
      // The second entry has a null day and different trailing values, and it is printed with the
      // - Préinscription suffix instead of a day.
      child.AbosAndNeedsList = new() { AbosAndNeedsList = [new(0, 5, "Cantine", "lundi", 0, 0, false), new(0, 6, "Périscolaire", null, 2, 1, true)] };
      child.AbosAndNeedsListNextSeason = new();

      // With spans each part is its own block, while the inline form joins the parts with dashes.
      // The second call reports no school and no needs even though a school is set, so it reads
      // the empty next-season data.
      Assert.Equal("<span class=\"d-block\"><b>2025-2026</b></span><span class=\"d-block\">Ecole : Jules Ferry > CP</span>"
         + "<span class=\"d-block\">Besoins : Cantine lundi, Périscolaire - Préinscription</span>", child.Summary_SchoolAndNeeds("2025-2026", withSpan: true));
      Assert.Equal("<b>2026-2027</b> - Ecole : non renseignée - Besoins : aucun", child.Summary_SchoolAndNeeds("2026-2027", withSpan: false));
   }
}
