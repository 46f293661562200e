/*
 * Drives the child registration component through its school and need choices. Start builds the
 * season data with the given schools, eight services and two periods, and sets PeriodToSelect,
 * TownNotAllowed, AgeNotAllowed, AboRegisterAllowed, MaxAboMJC and wwwNotPossibleText on one
 * service each. Submitted school ids and need subscriptions both land in raised. Pick sets the
 * input of the labelled choice, and each pick moves on to the next level.
 */
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class ProfileChildRegisterNeedTests : MaliceTestContext
{
   private IRenderedComponent<Profile_Child_RegisterNeedUc> cut;
   private readonly List<object> raised = [];

   /// <summary>
   /// Builds a school group; its children are the next level shown after picking it.
   /// </summary>
   private static SchoolGroupJson G(int id, string name, int parentId, params SchoolGroupJson[] children) => new() { Id = id, Name = name, ParentId = parentId, Children = children };

   /// <summary>
   /// Service with an optional parent; Vacances (41) sits under Accueil de loisirs (4).
   /// </summary>
   private static ProfileServiceJson S(int id, string label, int parentId = 0) => new(id, label, 0, 0) { ParentId = parentId };

   private void Start(SchoolGroupJson[] schools, params ProfileAboJson[] abos)
   {
      // AboRegisterDate, ten days ahead, is the date quoted in the Judo refusal.
      var all = new SchoolsAndServicesAllJson
      {
         SeasonDates = new() { Label = "2025-2026" },
         AvailableSchools = schools,
         AvailableServices =
         [
            S(1, "Cantine"), S(4, "Accueil de loisirs"), S(41, "Vacances", 4), S(5, "Piscine"), S(6, "Crèche"), S(7, "Judo"), S(8, "Théâtre"), S(9, "Poney"),
         ],
         Periods = [new() { Id = 10, Name = "Toussaint", IdType = 1 }, new() { Id = 11, Name = "Noël", IdType = 1 }],
         AboRenewDate = DateTime.Today.AddDays(-10), AboRegisterAdhDate = DateTime.Today.AddDays(5), AboRegisterDate = DateTime.Today.AddDays(10),
      };
      // Indices follow the list above: 2 Vacances, 3 Piscine, 4 Crèche, 5 Judo, 6 Théâtre, 7
      // Poney.
      all.AvailableServices[2].PeriodToSelect = 1;
      all.AvailableServices[3].TownNotAllowed = true;
      all.AvailableServices[4].AgeNotAllowed = true;
      all.AvailableServices[5].AboRegisterAllowed = true;
      all.AvailableServices[6].MaxAboMJC = -1;
      all.AvailableServices[7].wwwNotPossibleText = "Plus de poneys";
      cut = Render<Profile_Child_RegisterNeedUc>(p => p.Add(c => c.ChildName, "Léa").Add(c => c.NeedsAndSchoolsAll, all).Add(c => c.Season, CurrentNextPrevSeason.Current)
         .Add(c => c.School, new ProfileSchoolJson()).Add(c => c.AbosAndNeedsList, new ProfileAboListJson { AbosAndNeedsList = [.. abos] })
         .Add(c => c.OnSubmitSchool, id => raised.Add(id)).Add(c => c.OnSubmitNeed, abo => raised.Add(abo)));
   }

   private void Click(string text) => cut.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

   private void Pick(string label) => cut.FindAll(".form-check").First(d => d.TextContent.Trim() == label).QuerySelector("input").Change(true);

   [Fact]
   public void Schools_WalkToALeaf_BackALevel_ThenSubmit()
   {
      Start([G(1, "Jules Ferry", 0, G(11, "Maternelle", 1, G(111, "PS", 11), G(112, "MS", 11)), G(12, "Elémentaire", 1)),
             G(2, "Jaurès", 0, G(21, "Bâtiment A", 2, G(211, "CE1", 21), G(212, "CE2", 21)))]);
      Click("Inscrire");
      Pick("Jaurès");
      // The second school's only child is Bâtiment A, so that level is skipped and its classes
      // show directly.
      Assert.Equal(["CE1", "CE2"], cut.FindAll(".form-check").Select(d => d.TextContent.Trim()));   // niveau à un seul choix sauté
      Pick("CE1");
      Assert.Equal("Jaurès > Bâtiment A > CE1", cut.Find("span.fw-bold").TextContent);
      // Précédent from the chosen leaf returns to the class list; a second Précédent goes back
      // past the skipped level to the schools.
      Click("Précédent");
      Assert.Equal(["CE1", "CE2"], cut.FindAll(".form-check").Select(d => d.TextContent.Trim()));
      Click("Précédent");
      Pick("Jules Ferry");
      Pick("Maternelle");
      Click("Précédent");
      Pick("Maternelle");
      Pick("MS");

      Assert.Equal("Jules Ferry > Maternelle > MS", cut.Find("span.fw-bold").TextContent);
      Click("Valider");
      // Valider raises the leaf id, 112 for MS, and returns to the needs view titled with the
      // season label and child name.
      Assert.Equal(112, raised.Single());
      Assert.Contains("Demandes pour 2025-2026 (Léa)", cut.Markup);
   }

   [Fact]
   public void Needs_WithoutSchools_StartAtNeeds_AndChooseAServicePeriod()
   {
      // Null schools start directly at the needs step.
      Start(null);
      Click("Ajouter");
      // A service with wwwNotPossibleText is disabled and its text shown as a numbered note.
      Assert.True(cut.FindAll(".form-check").First(d => d.TextContent.Contains("Poney")).QuerySelector("input").HasAttribute("disabled"));
      Assert.Contains("(1) Plus de poneys", cut.Markup);
      Pick("Accueil de loisirs");
      Click("Précédent");
      Assert.DoesNotContain(cut.FindAll("input"), i => i.HasAttribute("checked"));   // chaque niveau s'ouvre sans choix coché
      Pick("Accueil de loisirs");
      // Vacances has PeriodToSelect set, so a period level follows; picking Toussaint submits at
      // once, with the service and period joined as label and AboId 0.
      Pick("Vacances");
      Pick("Toussaint");

      var abo = Assert.IsType<ProfileAboJson>(raised.Single());
      Assert.Equal((0, 41, "Vacances Toussaint", 10), (abo.AboId, abo.ServiceId, abo.Label, abo.PeriodId));
   }

   [Theory]
   [InlineData("Piscine", "Ce service n'est pas disponibles aux habitants extérieurs")]
   [InlineData("Crèche", "Ce service n'est pas adapté à l'age de l'individu")]
   [InlineData("Judo", "DEMANDE IMPOSSIBLE")]
   [InlineData("Théâtre", "Le nombre maximum d'adhérents a été atteint")]
   [InlineData("Cantine", "Vous avez déjà fait une demande pour cet accueil !")]
   public void Needs_RefusedChoice_ShowsWhy_AndSubmitsNothing(string service, string why)
   {
      // The existing subscription to Cantine (service 1) makes a new Cantine request a duplicate.
      Start([], new ProfileAboJson(12, 1, "Cantine", "", 0, 0, false));
      Click("Ajouter");
      Pick(service);

      // Each refused choice shows its reason in a warning alert and raises nothing.
      Assert.Contains(why, cut.Find(".alert-warning").TextContent);
      Assert.Empty(raised);
      if (service == "Judo")
         Assert.Contains($"Inscription (non adhérents) : à partir du {DateTime.Today.AddDays(10).ToShortDateString()}", cut.Markup);
   }
}
