/*
 * Drives the list page of linked structures against the test server's seed data: each test renders
 * it into the shared cut field, then acts through a site's menu. LinkSite opens a site's login
 * form, fills its two inputs and submits. The linking test then picks a structure, switches the
 * configuration to fixed places and forces a transmission, checking every row of the resulting
 * table. Other tests cover a wrong password, reported through a JS alert, and the availability
 * table of a site that is already configured.
 */
using Bunit;
using pelroLin.Malice.MonEnfant;
using Xunit;

namespace wMalice.Tests;

public class MonEnfantTests : MaliceTestContext
{
   private IRenderedComponent<MonEnfant__List> cut;


   /// <summary>
   /// Finds the site's list item by name, then the menu entry inside it, and clicks within one
   /// dispatcher step so no render can replace the elements between lookup and click.
   /// </summary>
   private void ClickMenu(string siteName, string entry) => cut.InvokeAsync(() =>
      cut.FindAll(".list-group > li").First(li => li.TextContent.Contains(siteName))
         .QuerySelectorAll("li").First(m => m.TextContent.Contains(entry)).Click()).Wait();

   private void LinkSite(string siteName, string login, string password)
   {
      ClickMenu(siteName, "Modifier mon Login / Pass");
      // Waits for exactly two inputs, login then password, before typing into them by index.
      cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("input").Count));
      cut.FindAll("input")[0].Input(login);
      cut.FindAll("input")[1].Input(password);
      ClickButton(cut, "Connexion");
   }

   [Fact]
   public void Sites_ShowTheirState()
   {
      cut = Render<MonEnfant__List>();

      Assert.Contains("Compte lutins@monenfant.test - structure S-1001 - Selon le planning et l'agrément", cut.Markup);
      // Exactly two sites of the seed data are expected to show the unconfigured warning.
      Assert.Equal(2, cut.FindAll(".text-warning").Count(s => s.TextContent == " (non configuré)"));
   }

   [Fact]
   public void LinkStructure_ThenConfigureFix_ThenTransmit_ShowsFixedPlaces()
   {
      cut = Render<MonEnfant__List>();

      LinkSite("Petits Loups", "loups@monenfant.test", "Loups-2025");
      cut.WaitForAssertion(() => Assert.Contains("Sélectionnez la structure monenfant.fr", cut.Markup));
      cut.FindAll(".dropdown_menu button").First(b => b.TextContent == "Halte-garderie Les Loupiots").Click();
      ClickButton(cut, "Confirmer");
      Assert.Contains("Compte loups@monenfant.test - structure S-2003 - Transmission à néant", cut.Markup);

      ClickMenu("Petits Loups", "Configuration");
      cut.Find("select").Change("fix");
      // Choosing fix shows the mode select plus fourteen slot selects, morning and afternoon for
      // seven days, hence index 1 for Monday morning and 14 for Sunday afternoon.
      cut.WaitForAssertion(() => Assert.Equal(15, cut.FindAll("select").Count));
      cut.FindAll("select")[1].Change("_3");   // lundi matin
      cut.FindAll("select")[14].Change("_2");  // dimanche après-midi
      ClickButton(cut, "Confirmer");
      ClickMenu("Petits Loups", "Transmettre maintenant");
      ClickButton(cut, "Forcer la transmission");

      // Header excluded, 28 data rows are expected; each Monday row must show 3 and 0, each Sunday
      // row 0 and 2, and every other row zeros, matching the two slots set above.
      cut.WaitForAssertion(() => Assert.Equal(28, cut.FindAll("table tr").Count - 1));
      foreach (var row in cut.FindAll("table tr").Skip(1))
      {
         var cells = row.QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToArray();
         var expected = cells[0].StartsWith("lun.") ? ("3", "0") : cells[0].StartsWith("dim.") ? ("0", "2") : ("0", "0");
         Assert.Equal(expected, (cells[1], cells[2]));
      }
   }

   [Fact]
   public void WrongPassword_ListsNoStructure()
   {
      cut = Render<MonEnfant__List>();

      LinkSite("Petits Loups", "loups@monenfant.test", "mauvais");

      // The refusal appears only as the first argument of the JS alert call, not in the markup.
      cut.WaitForAssertion(() => Assert.Equal("Aucune structure trouvée avec cet identifiant et ce mot de passe", JSInterop.VerifyInvoke("alert").Arguments[0]));
      Assert.DoesNotContain("Sélectionnez la structure monenfant.fr", cut.Markup);
   }

   [Fact]
   public void ConfiguredSite_ShowsAvailabilitiesFromApprovalAndBookings()
   {
      cut = Render<MonEnfant__List>();
      ClickMenu("Lutins", "Transmettre maintenant");
      ClickButton(cut, "Forcer la transmission");
      // Here the count of 29 includes the header row, unlike the count minus one used in the
      // linking test.
      cut.WaitForAssertion(() => Assert.Equal(29, cut.FindAll("table tr").Count));
      ClickButton(cut, "Fermer");
      cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modal")));

      cut.FindAll(".list-group > li").First(li => li.TextContent.Contains("Lutins")).Click();

      cut.WaitForAssertion(() => Assert.Equal(29, cut.FindAll("table tr").Count));
      var monday = cut.FindAll("table tr").First(r => r.TextContent.Contains("lun."));
      // The first Monday row must show 2 and 4 in its first two data columns, the values expected
      // from the seed approval and bookings.
      Assert.Equal(new[] { "2", "4" }, monday.QuerySelectorAll("td").Skip(1).Take(2).Select(td => td.TextContent.Trim()));
   }
}
