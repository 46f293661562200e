/*
 * Shows the holiday adjustment page in the no-layout shell, searches pending changes for a period
 * and resolves them. The expected texts match HolidayStore: rows read as dd/MM/yyyy - description
 * in date order, and its 400 and 404 messages appear in the page's global modal.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using pelroLin.Holiday;
using pelroLin.Malice;
using Xunit;

namespace wMalice.Tests;

public class HolidayAdjustActivityTests : MaliceTestContext
{
   private IRenderedComponent<_MaliceNoLayout> cut;

   private void RenderPage()
   {
      cut = Render<_MaliceNoLayout>(p => p.Add(l => l.Body, (RenderFragment)(b =>
      {
         b.OpenComponent<HolidayAdjustActivity>(0);
         b.CloseComponent();
      })));
      // Waits for the site list to load, so that a search has a site to send.
      cut.WaitForAssertion(() => Assert.Contains("Accueil de loisirs Les Pins", cut.Find(".dropdown-toggle").TextContent));
   }

   private void Search(string begin, string end)
   {
      cut.Find("#dtBegin").Change(begin);
      cut.Find("#dtEnd").Change(end);
      cut.FindAll("button").First(b => b.TextContent == "Chercher").Click();
   }

   private string[] Rows() => cut.FindAll(".list-group-item").Select(r => r.TextContent.Trim()).ToArray();

   [Fact]
   public void Search_ThenResolve_LeavesOnlyTheChangesOutsideThePeriod()
   {
      RenderPage();

      Search("2025-07-01", "2025-07-15");
      cut.WaitForAssertion(() => Assert.Equal(2, Rows().Length));
      Assert.StartsWith("07/07/2025 - Piscine", Rows()[0]);
      Assert.Equal(2, cut.FindAll(".list-group-item .fa-trash").Count);

      // Resolving posts the listed changes, which the store removes. The first-to-fifteenth list
      // is then empty, and widening to the thirty-first shows the one change left after the
      // fifteenth.
      cut.FindAll("button").First(b => b.TextContent.Contains("Résoudre les conflits")).Click();
      cut.WaitForAssertion(() => Assert.Contains("La liste est vide.", cut.Markup));

      Search("2025-07-01", "2025-07-31");
      cut.WaitForAssertion(() => Assert.Single(Rows()));
      Assert.StartsWith("21/07/2025 - Atelier cuisine", Rows()[0]);
   }

   [Fact]
   public void ApiError_ShowsInGlobalModal_AndNoList()
   {
      RenderPage();

      // With the end before the begin date, the store's Period check answers 400 before any list
      // is built, so neither rows nor the empty-list text appear.
      Search("2025-07-15", "2025-07-01");

      cut.WaitForAssertion(() => Assert.Contains("La date de fin précède la date de début.", cut.Find(".modal").TextContent));
      Assert.Empty(cut.FindAll(".list-group-item"));
      Assert.DoesNotContain("La liste est vide.", cut.Markup);
   }
}

public class HolidayAdjustActivityNoSiteTests : MaliceTestContext
{
   /// <summary>Les données du serveur, sans aucun site.</summary>
   protected override string DataDir
   {
      get
      {
         // Each read of DataDir makes a new temporary folder and copies every built data file into
         // it. Only holiday.json is then replaced.
         string dir = Directory.CreateTempSubdirectory().FullName;
         foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
            File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
         File.WriteAllText(Path.Combine(dir, "holiday.json"), """{ "sites": [], "changes": [] }""");
         return dir;
      }
   }

   [Fact]
   public void NoSite_SearchShowsTheApiError()
   {
      var cut = Render<_MaliceNoLayout>(p => p.Add(l => l.Body, (RenderFragment)(b =>
      {
         b.OpenComponent<HolidayAdjustActivity>(0);
         b.CloseComponent();
      })));
      cut.WaitForAssertion(() => Assert.Contains("(Sélectionner...)", cut.Find(".dropdown-toggle").TextContent));

      ClickButton(cut, "Chercher");

      // With no site selected the search sends site 0, which Period rejects with 404.
      cut.WaitForAssertion(() => Assert.Contains("Le site 0 est inconnu.", cut.Find(".modal").TextContent));
      Assert.Empty(cut.FindAll(".list-group-item"));
   }
}
