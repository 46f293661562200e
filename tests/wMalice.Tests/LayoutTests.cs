/*
 * Renders the no-layout shell around a marked paragraph and checks what the shell adds: the
 * customer stylesheet link, the global modal fed through IClientToApi.ShowModal, the toast shown
 * when a message has no title, the modal raised for an API error, and the reconnection notice
 * after a server-side logout. ExpiredSessionTests logs out in BeforeStartAsync, which runs before
 * the base context loads the session, so its shell starts with no session. Each layout test first
 * waits for #page because the body may render asynchronously.
 */
using AmiLite;
using AmiLite.HtmlOptions;
using Bunit;
using MaliceLite;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using wMalice_Code;
using pelroLin.Malice;
using Xunit;

namespace wMalice.Tests;

public class LayoutTests : MaliceTestContext
{
   /// <summary>
   /// Passes a fixed markup fragment as Body so every test can detect the page content through the
   /// #page id.
   /// </summary>
   private IRenderedComponent<_MaliceNoLayout> RenderLayout() =>
      Render<_MaliceNoLayout>(p => p.Add(l => l.Body, (RenderFragment)(b => b.AddMarkupContent(0, "<p id=\"page\">contenu</p>"))));

   [Fact]
   public void Page_RendersInsideLayout_WithCustomerStylesheet()
   {
      var cut = RenderLayout();

      cut.WaitForAssertion(() => Assert.NotNull(cut.Find("#page")));
      // Only the prefix is compared: the href must begin with the test server URL and the manager
      // stylesheet path followed by a version query, so the version value itself is not pinned.
      Assert.StartsWith(ServerUrl + "/custresources/www/css/manager/manager.min.css?v=", cut.Find("link").GetAttribute("href"));
      Assert.Empty(cut.FindAll(".modal"));
   }

   [Fact]
   public void GlobalModal_ShowsMessage_AndOkClosesIt()
   {
      var cut = RenderLayout();
      cut.WaitForAssertion(() => Assert.NotNull(cut.Find("#page")));

      // ShowModal runs through InvokeAsync so the state change happens on the renderer's
      // dispatcher; a message with a non-empty title (fourth argument) is expected to appear as a
      // modal.
      cut.InvokeAsync(() => Services.GetRequiredService<IClientToApi>().ShowModal(new ApiMsg(WebColor.Danger, "Trop de choix.", "", "Choix")));
      cut.WaitForAssertion(() => Assert.Contains("Trop de choix.", cut.Find(".modal").TextContent));
      cut.Find(".modal-body button").Click();

      Assert.Empty(cut.FindAll(".modal"));
   }

   [Fact]
   public void MessageWithoutTitle_ShowsAsToast()
   {
      var cut = RenderLayout();
      cut.WaitForAssertion(() => Assert.NotNull(cut.Find("#page")));

      // Same call with an empty title: the message must appear in a success alert and no modal may
      // open.
      cut.InvokeAsync(() => Services.GetRequiredService<IClientToApi>().ShowModal(new ApiMsg(WebColor.Success, "Enregistré.", "", "")));

      cut.WaitForAssertion(() => Assert.Equal("Enregistré.", cut.Find(".alert-success").TextContent.Trim()));
      Assert.Empty(cut.FindAll(".modal"));
   }

   [Fact]
   public void ApiError_ShowsInGlobalModal()
   {
      var api = Services.GetRequiredService<IClientToApi>();
      var cut = RenderLayout();

      // The Post runs on the dispatcher and Result blocks until the test server answers; this
      // request is expected to fail with a missing-structure message.
      var apiResult = cut.InvokeAsync(() => api.Post<BaseStr>(ClientToApi.Area.OwnerService, "transmit?site=103", "monenfant", null)).Result;

      // ShowPopupError must return true for this failed result and push its message into the
      // global modal checked next.
      Assert.True(api.ShowPopupError(apiResult));
      cut.WaitForAssertion(() => Assert.Contains("Aucune structure monenfant.fr", cut.Find(".modal").TextContent));
   }

   [Fact]
   public void SessionEndedInUse_FromMalice_ContinuerReconnects()
   {
      // Sets FromForm to 1 on the loaded user before rendering, the precondition for the
      // reconnection notice this test expects.
      Services.GetRequiredService<IClientToApiUser>().UserGetAsync().Result.FromForm = 1;
      var nav = Services.GetRequiredService<NavigationManager>();
      string page = nav.Uri;
      var cut = RenderLayout();
      cut.WaitForAssertion(() => Assert.NotNull(cut.Find("#page")));
      // Logs out on the server outside the client, so the next API call finds the session ended
      // while the page is in use.
      new HttpClient().GetAsync(ServerUrl + "/Area0_TechAndLite/login/logout").Wait();

      cut.InvokeAsync(() => Services.GetRequiredService<MonEnfant_FormViewBag>().GetMonEnfantDispos(101)).Wait();
      cut.WaitForAssertion(() => Assert.Contains("Vous avez été reconnecté automatiquement depuis Malice.", cut.Markup));
      ClickButton(cut, "Continuer");

      // Continuer must navigate to the disconnected-login route, carrying the page URL captured
      // before rendering as an escaped url parameter.
      Assert.Equal(nav.BaseUri + "loginfrommalicedisconnected?url=" + Uri.EscapeDataString(page), nav.Uri);
   }
}

public class ExpiredSessionTests : MaliceTestContext
{
   /// <summary>
   /// Runs after services are registered but before LoadSessionAsync, so the session load sees a
   /// logged-out server.
   /// </summary>
   protected override async Task BeforeStartAsync()
   {
      await new HttpClient().GetAsync(ServerUrl + "/Area0_TechAndLite/login/logout");
   }

   [Fact]
   public void NoSession_ShowsExpiredModal_OkLogsOutAndGoesToLogin()
   {
      var cut = Render<_MaliceNoLayout>(p => p.Add(l => l.Body, (RenderFragment)(b => b.AddContent(0, "contenu"))));

      cut.WaitForAssertion(() => Assert.Contains("Votre session a expirée !", cut.Markup));
      // With no session the stylesheet link is rendered without an href.
      Assert.Null(cut.Find("link").GetAttribute("href"));
      cut.Find(".modal-body button").Click();

      cut.WaitForAssertion(() => Assert.EndsWith("/login", Services.GetRequiredService<NavigationManager>().Uri));
   }
}
