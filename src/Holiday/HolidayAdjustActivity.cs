/*
 * Blazor page where a user picks a date range and a site, fetches a list of activity changes from
 * the holiday API, shows them in a tree and posts them back for adjustment. On initialization the
 * site list is loaded and the first site is preselected. The Chercher button runs Refresh, which
 * queries the list and hands it to the tree through FillActivityNodes. Resolve posts the current
 * list with the same date and site query and replaces the list with the response. All state lives
 * in the nested View object and BuildRenderTree reads it on every render, so handlers only change
 * View and rely on the re-render that follows an event callback.
 */
using AmiLite.HtmlOptions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using wMalice_Components;
using wMalice_Components.Selects;
using wMalice_Components.TreeView;
using wPostGet_All;
using AmiLite;
using MaliceLite;

namespace pelroLin.Holiday;

public class HolidayAdjustActivity : ComponentBase
{
   [Inject] NavigationManager Nav { get; set; } = default!;
   [Inject] IClientToApi Api { get; set; } = default!;

   /// <summary>
   /// Starts as a detached instance that only carries Columns. Once the tree is rendered, the
   /// reference capture in BuildRenderTree replaces it with the live component, and later
   /// FillActivityNodes calls write to that instance.
   /// </summary>
   TreeView<ActivityChangeJson> treeRef = default!;
   View view = new View();

   /// <summary>
   /// TreeRefInit runs before the await so Columns exist before any render can reach the tree. If
   /// the site request fails, PageLoaded stays false and only the heading renders.
   /// </summary>
   protected override async Task OnInitializedAsync()
   {
      TreeRefInit();

      var apiResult = await Api.Get<ObjetId[]>(ClientToApi.Area.OwnerService,
                "holidayadjustactivities__getsites", targetUrl: "holiday", isArray: true);

      if (Api.ShowPopupError(apiResult)) return;

      view.SiteTab = apiResult.ObjectResult;
      // A null or empty site array leaves no selection, so later queries send site=0.
      view.SelectedSite = view.SiteTab != null && view.SiteTab.Length > 0 ? view.SiteTab[0] : null;
      view.PageLoaded = true;
   }

   /// <summary>
   /// Builds the column layout: the first column binds DescriptionStr in a left-aligned cell, and
   /// the second holds the edit and delete icons aligned right. Only Columns is used from this
   /// instance; RootNodes is filled after a search.
   /// </summary>
   void TreeRefInit()
   {
      treeRef = new TreeView<ActivityChangeJson> ();

      IconControl<ActivityChangeJson> icoEdit = new IconControl<ActivityChangeJson>(
         "fas fa-edit fs-5", WebColor.DarkBlue, "2_1");

      IconControl<ActivityChangeJson> icoDel = new IconControl<ActivityChangeJson>(
         "fas fa-trash fs-5 ms-3", WebColor.Danger, "2_2");

      treeRef.Columns = new List<TreeColumn<ActivityChangeJson>>
      {
         new TreeColumn<ActivityChangeJson>(
            new List<BindableControl<ActivityChangeJson>> { new BindableControl<ActivityChangeJson>(
               "DescriptionStr", "1_1")},
            TextAlign.Left, VerticalAlign.Middle, "padding-top:0.5rem;padding-bottom:0.5rem;", string.Empty, 1, false
         ),
         new TreeColumn<ActivityChangeJson>(
            new List<BindableControl<ActivityChangeJson>> { icoEdit, icoDel },
            TextAlign.Right, VerticalAlign.Middle, "flex:1 1 15%", string.Empty, 2, false
         ),
      };
   }

   /// <summary>
   /// Setting NodeList to null and forcing a render hides the previous list, alert and resolve
   /// button while the request runs. Dates go out as yyyyMMdd (eight digits, year then month then
   /// day, zero padded), and a missing site sends 0. On error the method returns with NodeList
   /// still null, so the page stays at the search form.
   /// </summary>
   async Task Refresh()
   {
      view.NodeList = null;
      StateHasChanged();

      var apiResult = await Api.Get<List<ActivityChangeJson>>(ClientToApi.Area.OwnerService,
                        $"holidayadjustactivities__getlist?begindate={view.BeginDate.ToString("yyyyMMdd")}&enddate={view.EndDate.ToString("yyyyMMdd")}&site={view.SelectedSite?.Id ?? 0}",
                        targetUrl: "holiday", isArray: true
                      );

      if (Api.ShowPopupError(apiResult)) return;

      view.NodeList = apiResult.ObjectResult;

      await FillActivityNodes();
      view.PageLoaded = true;
   }

   async Task ButtonFind_Click()
   {
      await Refresh();
   }

   /// <summary>
   /// A string that does not match yyyyMMdd exactly is ignored and BeginDate keeps its value. The
   /// new date is used on the next search or resolve.
   /// </summary>
   public void DatePickerBeginDate_Change(string date)
   {
      if (DateTime.TryParseExact(date, "yyyyMMdd",
                     System.Globalization.CultureInfo.InvariantCulture,
                     System.Globalization.DateTimeStyles.None,
                     out DateTime dateParsed))
         view.BeginDate = dateParsed;
   }

   /// <summary>
   /// Same rule as the begin date: a non-matching string leaves EndDate unchanged.
   /// </summary>
   public void DatePickerEndDate_Change(string date)
   {
      if (DateTime.TryParseExact(date, "yyyyMMdd",
                  System.Globalization.CultureInfo.InvariantCulture,
                  System.Globalization.DateTimeStyles.None,
                  out DateTime dateParsed))
         view.EndDate = dateParsed;
   }

   /// <summary>
   /// Clearing NodeList makes the render stop after the search button. The list fetched for the
   /// previous site is then neither shown nor resolved under the new site until Chercher is pressed
   /// again.
   /// </summary>
   async Task SelectBox_Site_OnChange(ObjetId selectedSite)
   {
      view.SelectedSite = selectedSite;
      view.NodeList = null;
   }

   /// <summary>
   /// NodesChanged flags the tree to rebuild from the new RootNodes. Both Refresh and
   /// ButtonResolve_Click call this after replacing NodeList.
   /// </summary>
   async Task FillActivityNodes()
   {
      treeRef.RootNodes = view.NodeList;
      treeRef.NodesChanged = true;
   }

   /// <summary>
   /// Reachable only while NodeList is non-null, because the button renders after the null check.
   /// Sends the current list as the body, with the same query as Refresh but on the adjust route,
   /// and shows the list the server returns in place of the one sent. On error the displayed list
   /// is kept.
   /// </summary>
   public async Task ButtonResolve_Click()
   {
      var apiResult = await Api.Post<List<ActivityChangeJson>>(ClientToApi.Area.OwnerService,
                              $"holiday_adjustactivities_adjust?begindate={view.BeginDate.ToString("yyyyMMdd")}&enddate={view.EndDate.ToString("yyyyMMdd")}&site={view.SelectedSite?.Id ?? 0}",
                              "holiday",
                              view.NodeList,
                              true
                        );

      if (Api.ShowPopupError(apiResult)) return;

      view.NodeList = apiResult.ObjectResult;

      await FillActivityNodes();
   }

   /// <summary>
   /// The Annuler button, the Supprimer button and the modal's own close all route here. Resetting
   /// view.modal to None hides the dialog on the next render.
   /// </summary>
   public async Task ButtonModalDeleteConfirm_Click(bool confirmed)
   {
      view.ModalClose();
   }

   /// <summary>
   /// Sequence numbers are literal constants in source order, as Blazor's diffing expects, so keep
   /// them unique and fixed when adding elements. The heading always renders; everything else waits
   /// for PageLoaded.
   /// </summary>
   protected override void BuildRenderTree(RenderTreeBuilder builder)
   {
      builder.AddMarkupContent(0, "<h3 class=\"text-primary\">\r\n   Ajustement des activités\r\n</h3>");

      if (!view.PageLoaded) return;

      builder.OpenElement(1, "div");
      builder.AddAttribute(2, "class", "row");

      builder.OpenElement(3, "div");
      builder.AddAttribute(4, "class", "col-3");
      builder.OpenComponent<DatePicker>(5);
      builder.AddAttribute(6, "Label", "Début");
      builder.AddAttribute(7, "Id", "dtBegin");
      builder.AddAttribute(8, "Value", view.BeginDate);
      builder.AddAttribute(9, "OnChange", EventCallback.Factory.Create<string>(this, DatePickerBeginDate_Change));
      builder.CloseComponent();
      builder.CloseElement();
      builder.AddMarkupContent(10, "\r\n      ");

      builder.OpenElement(11, "div");
      builder.AddAttribute(12, "class", "col-3");
      builder.OpenComponent<DatePicker>(13);
      builder.AddAttribute(14, "Label", "Fin");
      builder.AddAttribute(15, "Id", "dtEnd");
      builder.AddAttribute(16, "Value", view.EndDate);
      builder.AddAttribute(17, "OnChange", EventCallback.Factory.Create<string>(this, DatePickerEndDate_Change));
      builder.CloseComponent();
      builder.CloseElement();
      builder.AddMarkupContent(18, "\r\n      ");

      builder.OpenElement(19, "div");
      builder.AddAttribute(20, "class", "col-6");
      builder.OpenComponent<Select_ObjetId>(21);
      builder.AddAttribute(22, "Label", "Site");
      // When no site with a non-zero Id is chosen, a fresh placeholder ObjetId labelled
      // (Sélectionner...) is passed as the value instead of the selection.
      builder.AddAttribute(23, "Value", view.SelectedSite != null && view.SelectedSite.Id != 0
         ? view.SelectedSite
         : new ObjetId { Objet = "(Sélectionner...)" });
      builder.AddAttribute(24, "Items", view.SiteTab);
      builder.AddAttribute(25, "EventCallback_OnChange", EventCallback.Factory.Create<ObjetId>(this, SelectBox_Site_OnChange));
      // Primary when a site with a non-zero Id is selected, Warning when sites exist but none is
      // chosen, and Light when the site list has no rows.
      builder.AddAttribute(26, "Color", view.SelectedSite != null && view.SelectedSite.Id != 0
         ? WebColor.Primary
         : AmiCommun.Ext.HasRows(view.SiteTab) ? WebColor.Warning : WebColor.Light);
      builder.CloseComponent();
      builder.CloseElement();

      builder.CloseElement();
      builder.AddMarkupContent(27, "\r\n   ");

      builder.OpenComponent<Button>(28);
      builder.AddAttribute(29, "BGColor", WebColor.Primary);
      builder.AddAttribute(30, "EventCallback", EventCallback.Factory.Create(this, ButtonFind_Click));
      builder.AddAttribute(31, "ChildContent", new RenderFragment(builder2 => builder2.AddContent(32, "Chercher")));
      builder.CloseComponent();
      builder.AddMarkupContent(33, "\r\n   <hr>");

      // Before the first search, after a site change or after a failed fetch, rendering ends here
      // with no list, resolve button or modal.
      if (view.NodeList == null) return;

      // An empty but non-null list shows an information alert. The resolve button below still
      // renders in that case.
      if (!AmiCommun.Ext.HasRows(view.NodeList))
      {
         builder.OpenComponent<Alert>(34);
         builder.AddAttribute(35, "BGColor", WebColor.DarkBlue);
         builder.AddAttribute(36, "ChildContent", new RenderFragment(builder2 =>
            builder2.AddMarkupContent(37, "<span><i class=\"fas fa-info me-3\"></i>La liste est vide.</span>")));
         builder.CloseComponent();
      }
      else
      {
         builder.OpenComponent<TreeView<ActivityChangeJson>>(38);
         builder.AddAttribute(39, "RootNodes", treeRef.RootNodes);
         builder.AddAttribute(40, "Columns", treeRef.Columns);
         // Replaces treeRef with the rendered component instance so FillActivityNodes updates the
         // live tree.
         builder.AddComponentReferenceCapture(41, value => treeRef = (TreeView<ActivityChangeJson>)value);
         builder.CloseComponent();
      }

      builder.OpenElement(42, "div");
      builder.AddAttribute(43, "class", "d-flex justify-content-between mt-3");
      builder.OpenComponent<Button>(44);
      builder.AddAttribute(45, "Type", Button.Button_Type.Submit);
      builder.AddAttribute(46, "BGColor", WebColor.Primary);
      builder.AddAttribute(47, "Size", WebSize.Large);
      builder.AddAttribute(48, "EventCallback", EventCallback.Factory.Create(this, ButtonResolve_Click));
      builder.AddAttribute(49, "ChildContent", new RenderFragment(builder2 =>
         builder2.AddMarkupContent(50, "<i class=\"fas fa-cloud-upload-alt me-2\"></i>Résoudre les conflits")));
      builder.CloseComponent();
      builder.CloseElement();

      builder.OpenComponent<wMalice_Components.Modal.Components.Modal>(51);
      // The dialog is visible only while view.modal equals DeleteConfirm.
      builder.AddAttribute(52, "Show", view.modal == View.Modal.DeleteConfirm);
      builder.AddAttribute(53, "Color", WebColor.Danger);
      builder.AddAttribute(54, "HeaderText", "Suppression");
      builder.AddAttribute(55, "OnClose", EventCallback.Factory.Create(this, () => ButtonModalDeleteConfirm_Click(false)));
      builder.AddAttribute(56, "ChildContent", new RenderFragment(builder2 =>
      {
         builder2.OpenElement(57, "center");
         builder2.AddMarkupContent(58, "<i class=\"fas fa-vote-yea fa-4x mb-3 animated rotateIn\"></i>\r\n            ");
         builder2.AddMarkupContent(59, "<h5>\r\n               Etes-vous sûr de vouloir supprimer ce document ?<br></h5>\r\n            ");

         builder2.OpenComponent<Button>(60);
         builder2.AddAttribute(61, "BGColor", WebColor.Secondary);
         builder2.AddAttribute(62, "Outline", true);
         builder2.AddAttribute(63, "EventCallback", EventCallback.Factory.Create(this, () => ButtonModalDeleteConfirm_Click(false)));
         builder2.AddAttribute(64, "ChildContent", new RenderFragment(builder3 => builder3.AddContent(65, "Annuler")));
         builder2.CloseComponent();
         builder2.AddMarkupContent(66, "\r\n            ");

         builder2.OpenComponent<Button>(67);
         builder2.AddAttribute(68, "BGColor", WebColor.Danger);
         builder2.AddAttribute(69, "EventCallback", EventCallback.Factory.Create(this, () => ButtonModalDeleteConfirm_Click(true)));
         builder2.AddAttribute(70, "ChildContent", new RenderFragment(builder3 => builder3.AddContent(71, "Supprimer")));
         builder2.CloseComponent();

         builder2.CloseElement();
      }));
      builder.CloseComponent();
   }

   /// <summary>
   /// Holds all the page state read by BuildRenderTree. A null NodeList means there is no result to
   /// show, while an empty list means the search returned nothing.
   /// </summary>
   public class View
   {
      public enum Modal { None, Upload, Info, DeleteConfirm }

      public bool PageLoaded = false;
      /// <summary>
      /// Defaults to None, the first enum member, so no dialog shows at start.
      /// </summary>
      public Modal modal;

      public List<ActivityChangeJson> NodeList = null;

      public DateTime BeginDate;
      public DateTime EndDate;

      public ObjetId SelectedSite;
      public ObjetId[] SiteTab;

      public void ModalClose() => modal = Modal.None;
   }


}
