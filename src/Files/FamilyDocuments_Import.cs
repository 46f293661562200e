/*
 * Runs a step-by-step Blazor wizard that attaches a document to a family. The user picks a
 * document type (or one of the required documents), then a child if the type needs one, then the
 * sites that may see it. Next comes a file upload or a paper record, and last an edit form whose
 * result goes to OnSave. Every handler edits the parent's CurrentFile object in place, while the
 * private view object holds the current step and the modal and loading flags. ButtonNext_Click and
 * ButtonPrevious_Click skip steps that do not apply, using EntityForNeeded and AllowedSitesNedded,
 * and the step bar can jump straight to a step through Step_Select. Templates are requested from
 * the parent with OnAskFileModels and come back through the FileModels parameter.
 */
using AmiCommun;
using AmiLite;
using AmiLite.Enums;
using AmiLite.HtmlOptions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System;
using wMalice_Code;
using wMalice_Components.Binding;
using wMalice_Components.Checkboxs;
using wMalice_Components.FileUploads;
using wMalice_Components.Modal.Components;
using wMalice_Components.Panels;
using wMalice_Components.Radios;
using wMalice_Components.Selects;
using wMalice_Components.Step;
using wMalice_Components;
using wPostGet_All;

namespace pelroLin.Files;

public class FamilyDocuments_Import : ComponentBase
{
   /// <summary>
   /// UI-only wizard state, kept apart from CurrentFile so that moving between steps never touches
   /// the object handed to OnSave.
   /// </summary>
   public class View
   {
      /// <summary>
      /// Starts at the enum default, FileType, so the wizard opens on type selection.
      /// </summary>
      public StepEnum Step;
      /// <summary>
      /// Stays false until OnInitializedAsync has loaded ApiParameters; while false,
      /// BuildRenderTree draws only a spinner, so nothing reads ApiParameters too early.
      /// </summary>
      public bool pageLoaded;
      /// <summary>
      /// Set by the info icon beside the "Tous" checkbox and cleared by both the modal's OnClose
      /// and its own close button.
      /// </summary>
      public bool displayModalInfo;
   }

   /// <summary>
   /// Loaded once at initialisation; the EntityFor heading and the info modal read the child title
   /// texts from it.
   /// </summary>
   APIJson ApiParameters;

   [Inject] IwMaliceMemoryService wMemory { get; set; }
   private View view = new View();

   /// <summary>
   /// Its length decides whether the AllowedSites step appears: with fewer than two entries the
   /// step is skipped and SitesId is forced to { 0 }. Each entry also becomes a checkbox.
   /// </summary>
   [Parameter]
   public ObjetId[] RegisteredSites { get; set; }

   /// <summary>
   /// Offered as the choices in the EntityFor step, and searched first when a child id is turned
   /// into a name.
   /// </summary>
   [Parameter]
   public ObjetId[] FamilyChildren { get; set; }

   /// <summary>
   /// Searched only when an id is not found in FamilyChildren, so names still resolve for these
   /// children; they are never offered as a choice.
   /// </summary>
   [Parameter]
   public ObjetId[] FamilyInvalidChildren { get; set; }

   /// <summary>
   /// Together with FileNeededNursList, its count decides whether the "required file" entry appears
   /// on the first step.
   /// </summary>
   [Parameter]
   public List<FileNeededJson> FileNeededAboList { get; set; }

   /// <summary>
   /// Searched before FileNeededAboList when a required entry is picked, so an id present in both
   /// lists resolves to this list's entry.
   /// </summary>
   [Parameter]
   public List<FileNeededJson> FileNeededNursList { get; set; }

   /// <summary>
   /// Owned by the parent and changed in place by every handler; the same instance is passed to
   /// OnSave.
   /// </summary>
   [Parameter]
   public EntityFileJson CurrentFile { get; set; }

   /// <summary>
   /// Only when true does the upload step offer the "Document papier" link.
   /// </summary>
   [Parameter]
   public bool IsManager { get; set; }

   /// <summary>
   /// Raised by Fill_FileModels, but only for the two template-bearing file types.
   /// </summary>
   [Parameter]
   public EventCallback<FilesType> OnAskFileModels { get; set; }

   /// <summary>
   /// Cleared on every type change by Fill_FileModels; when it has rows, the upload step lists its
   /// entries as downloadable templates.
   /// </summary>
   [Parameter]
   public Base_StrInt[] FileModels { get; set; }

   [Parameter]
   public EventCallback OnClose { get; set; }

   /// <summary>
   /// Receives CurrentFile after FileEdit_Submit has cleared a default description and reset the id
   /// of a required-file entry.
   /// </summary>
   [Parameter]
   public EventCallback<EntityFileJson> OnSave { get; set; }

   [Parameter]
   public EventCallback<Base_StrInt> OnDownloadFileModel { get; set; }

   /// <summary>
   /// These button labels contain icon tags and are rendered through AddMarkupContent, so the tags
   /// become HTML rather than text.
   /// </summary>
   private const string CloseText = "<i class=\"fas fa-times me-2\"></i>Fermer";
   private const string PreviousText = "<i class=\"fa fa-chevron-left me-2\"></i>Précédent";
   private const string NextText = "Suivant<i class=\"fa fa-chevron-right ms-2\"></i>";

   /// <summary>
   /// The three groups below are rendered in this order as radio items on the first step, with line
   /// breaks between them.
   /// </summary>
   private static readonly FilesType[] FamilyFileTypes = { FilesType.AvisImposition, FilesType.AttestationCaf, FilesType.JustificatifDomicile };
   private static readonly FilesType[] ChildFileTypes = { FilesType.FicheInscription, FilesType.FicheSanitaire, FilesType.CertificatMedical, FilesType.Ordonnance, FilesType.CarnetVaccination, FilesType.JointAutoDecharge };
   /// <summary>
   /// Shown after the "Sur demande" label at the bottom of the type list.
   /// </summary>
   private static readonly FilesType[] OnDemandFileTypes = { FilesType.LivretFamille, FilesType.AttestationAssurance, FilesType.BulletinSalaire, FilesType.AttestationEmployeur, FilesType.AttestationFranceTravail, FilesType.PieceIdentite, FilesType.Rib, FilesType.MandatSepa, FilesType.JugementGarde, FilesType.AutreFamille, FilesType.Pai, FilesType.DossierPreInscriptionCreche, FilesType.AutreEnfant };

   //---------------------Méthodes-----------------------


   public bool EntityForNeeded()
   {
      // A type needs a child when it is set and its integer value is below 100; any value of 100
      // or more is treated as a family-level document with no child.
      return CurrentFile.FileType != FilesType.Aucun && (int) CurrentFile.FileType < 100;
   }


   /// <summary>
   /// ApiParameters must be ready before any step renders; setting pageLoaded after the await lets
   /// the re-render that follows the task swap the spinner for the wizard.
   /// </summary>
   protected override async Task OnInitializedAsync()
   {
      ApiParameters = await wMemory.ApiParamsGetAsync();
      view.pageLoaded = true;
   }

   public enum StepEnum { FileType, NeededFileType, EntityFor, AllowedSites, FileUpload, FileEdit }


   /// <summary>
   /// Site id 0 means "all sites" and never coexists with specific ids. Example: with { 3, 5 },
   /// ticking "all" gives { 0 } and unticking it gives { }; from { 0 }, ticking site 4 gives { 4 }.
   /// </summary>
   private void SelectedSitesChange(int idSite, bool add)
   {
      // Created lazily so the first checkbox click works when the parent supplied no list.
      if (CurrentFile.SitesId == null)
      {
         CurrentFile.SitesId = new List<int>();
      }
      if (idSite == 0)  //toutes
      {
         CurrentFile.SitesId.Clear();
         if (add)
            CurrentFile.SitesId.Add(idSite);
      }
      else //une station
      {
         // Dropping 0 first keeps "all" from staying selected next to a specific site.
         CurrentFile.SitesId.Remove(0);
         if (add)
            CurrentFile.SitesId.Add(idSite);
         else CurrentFile.SitesId.Remove(idSite);
      }
   }

   /// <summary>
   /// Clears the description so it is rebuilt with the new child's name the next time FileEdit is
   /// reached.
   /// </summary>
   private void ChildSelect_Change(int id)
   {
      CurrentFile.EntityFor = id;
      CurrentFile.Description = "";
   }

   /// <summary>
   /// -1 is the radio id of the "required file" entry. It picks no concrete type and only sets
   /// FromFileNeeded, so Next goes to NeededFileType.
   /// </summary>
   private void RadioFileType_Change(int value)
   {
      if (value == -1)
      {
         CurrentFile.FileType = FilesType.Aucun;
         CurrentFile.FromFileNeeded = true;
      }
      else
      {
         CurrentFile.FileType = (FilesType) value;
         // A family-level type drops any child chosen earlier, so the step bar and the default
         // description no longer refer to it.
         if (!EntityForNeeded())
         {
            CurrentFile.EntityFor = 0;
         }
         CurrentFile.FromFileNeeded = false;
         // Refreshes the template list for the new type.
         Fill_FileModels();
      }
      CurrentFile.Description = "";
   }

   /// <summary>
   /// Clears FileModels first so templates of the previous type vanish at once. The request task is
   /// discarded rather than awaited, so the upload step shows templates only once the parent sets
   /// FileModels again.
   /// </summary>
   private void Fill_FileModels()
   {
      FileModels = null;
      switch (CurrentFile.FileType)
      {
         case FilesType.JointAutoDecharge:
         case FilesType.DossierPreInscriptionCreche:
            _ = OnAskFileModels.InvokeAsync(CurrentFile.FileType);
            break;
      }
   }

   /// <summary>
   /// Copies type, child and id from the chosen required entry onto CurrentFile. CurrentFile.Id
   /// then marks which entry is selected in the NeededFileType radio, and FileEdit_Submit sets it
   /// back to 0 before saving.
   /// </summary>
   private void RadioFileNeededType_Change(int value)
   {
      FileNeededJson fileNeeded = FileNeededNursList?.Where(x => x.Id == value).FirstOrDefault();
      if (fileNeeded == null)
      {
         fileNeeded = FileNeededAboList?.Where(x => x.Id == value).FirstOrDefault();
      }
      CurrentFile.FileType = fileNeeded.FileType;
      CurrentFile.EntityFor = fileNeeded.EntityFor;
      CurrentFile.Id = fileNeeded.Id;
      CurrentFile.Description = "";
      Fill_FileModels();
   }

   /// <summary>
   /// Mirrors ButtonNext_Click by going back to the nearest earlier step that would have been
   /// shown. Example: on a required-file path with one site, FileUpload skips AllowedSites and
   /// EntityFor and returns to NeededFileType.
   /// </summary>
   private void ButtonPrevious_Click()
   {
      switch (view.Step)
      {
         case StepEnum.FileType:
            break;
         case StepEnum.NeededFileType:
            view.Step = StepEnum.FileType; break;
         case StepEnum.EntityFor:
            view.Step = CurrentFile.FromFileNeeded ? StepEnum.NeededFileType : StepEnum.FileType; break;
         case StepEnum.AllowedSites:
            {
               // The child step exists only on the direct-type path; required entries bring their
               // EntityFor from the list.
               if (EntityForNeeded() && !CurrentFile.FromFileNeeded)
               {
                  view.Step = StepEnum.EntityFor; break;
               }
               view.Step = CurrentFile.FromFileNeeded ? StepEnum.NeededFileType : StepEnum.FileType; break;
            }
         case StepEnum.FileUpload:
            // As on the way forward, AllowedSitesNedded also rewrites SitesId to { 0 } when there
            // are fewer than two sites.
            if (AllowedSitesNedded())
            {
               view.Step = StepEnum.AllowedSites; break;
            }
            if (EntityForNeeded() && !CurrentFile.FromFileNeeded)
            {
               view.Step = StepEnum.EntityFor; break;
            }
            view.Step = CurrentFile.FromFileNeeded ? StepEnum.NeededFileType : StepEnum.FileType; break;
         case StepEnum.FileEdit:
            view.Step = StepEnum.FileUpload; break;
      }
   }

   /// <summary>
   /// Moves forward, skipping steps that do not apply; the upload handlers also call it to leave
   /// FileUpload automatically.
   /// </summary>
   private void ButtonNext_Click()
   {
      switch (view.Step)
      {
         case StepEnum.FileType:
            // Required-file path: the concrete type is chosen on the NeededFileType step instead.
            if (CurrentFile.FromFileNeeded)
            { view.Step = StepEnum.NeededFileType; break; }
            CurrentFile.FromFileNeeded = false;
            if (EntityForNeeded())
            {
               view.Step = StepEnum.EntityFor; break;
            }
            // A family-level type clears the child before the EntityFor step is skipped.
            CurrentFile.EntityFor = 0;
            {
               // AllowedSitesNedded is called for its side effect as well: with fewer than two
               // sites it sets SitesId to { 0 } before going straight to FileUpload.
               view.Step = AllowedSitesNedded() ? StepEnum.AllowedSites : StepEnum.FileUpload; break;
            }
         case StepEnum.NeededFileType:
            view.Step = AllowedSitesNedded() ? StepEnum.AllowedSites : StepEnum.FileUpload; break;
         case StepEnum.EntityFor:
            view.Step = AllowedSitesNedded() ? StepEnum.AllowedSites : StepEnum.FileUpload; break;
         case StepEnum.AllowedSites:
            view.Step = StepEnum.FileUpload; break;
         case StepEnum.FileUpload:
            // Entering FileEdit builds a default description only if none exists. Example: type
            // description "D" and child "C" give "D C"; an id found in neither list gives
            // "D(supprimé)" with no space. This matches GetCurrentFileDescription.
            view.Step = StepEnum.FileEdit;
            //entdity_name
            if (string.IsNullOrEmpty(CurrentFile.Description))
            {
               string ent = "";
               if (CurrentFile.EntityFor > 0)
               {
                  ent = SelectedChild();
                  if (string.IsNullOrEmpty(ent))
                  {
                     ent = "(supprimé)";
                  }
                  else
                  {
                     ent = " " + ent;
                  }
               }
               CurrentFile.Description = CurrentFile.FileType.GetDescription() + ent;
            }
            break;
      }
   }

   /// <summary>
   /// Not a pure check: with zero or one registered site it stores { 0 } ("all") in SitesId and
   /// reports that the site step is not needed. The step can still be opened from the step bar.
   /// </summary>
   private bool AllowedSitesNedded()
   {
      if (RegisteredSites.Length < 2)
      {
         CurrentFile.SitesId = new List<int> { 0 };
         return false;
      }
      return true;
   }

   /// <summary>
   /// A step-bar jump bypasses the skip logic of ButtonNext_Click. It only clears the child for
   /// family-level types and fills the default description when jumping to FileEdit.
   /// </summary>
   private void Step_Select(StepEnum step)
   {
      if (!EntityForNeeded())
      {
         CurrentFile.EntityFor = 0;
      }
      if (step == StepEnum.FileEdit &&
             string.IsNullOrEmpty(CurrentFile.Description))
      {
         CurrentFile.Description = GetCurrentFileDescription();
      }
      view.Step = step;
   }

   private async Task FileUploadDragDrop_FileListChange(List<FileDataJson> selectedFiles)
   {
      // An empty selection leaves CurrentFile unchanged and stays on the upload step.
      if (!selectedFiles.HasRows())
         return;
      // Only the first file is used, matching MaxFileCount 1. Paper is cleared so FileEdit shows
      // the file-name box, and Next then moves to FileEdit.
      CurrentFile.Data = selectedFiles[0].Data;
      CurrentFile.FullName = selectedFiles[0].FullName;
      CurrentFile.Paper = false;
      ButtonNext_Click();
   }

   private async Task FileUpload_PaperLink_Click()
   {
      // A paper record carries no data. Setting Paper enables Next on the upload footer and makes
      // FileEdit show the paper note instead of the name box.
      CurrentFile.Data = null;
      CurrentFile.FullName = ".";
      CurrentFile.Paper = true;
      ButtonNext_Click();
   }

   private async Task FileEdit_Submit()
   {
      // A description still equal to the generated default is saved as empty, so only text the
      // user typed is kept. Example: untouched "D C" is saved as "".
      if (CurrentFile.Description == GetCurrentFileDescription())
      {
         CurrentFile.Description = "";
      }
      // On a required-file path, Id held the required entry's id for radio selection, so it is
      // reset to 0 before saving.
      if (CurrentFile.FromFileNeeded)
         CurrentFile.Id = 0;
      await OnSave.InvokeAsync(CurrentFile);
   }


   /// <summary>
   /// Must produce exactly the text built in ButtonNext_Click, because FileEdit_Submit compares
   /// against it.
   /// </summary>
   private string GetCurrentFileDescription()
   {
      string ent = "";
      if (CurrentFile.EntityFor > 0)
      {
         // SingleOrDefault needs child ids to be unique within each list; a duplicate id makes it
         // throw InvalidOperationException.
         ent = FamilyChildren?.Where(x => x.Id == CurrentFile.EntityFor).Select(x => " " + x.Objet).SingleOrDefault();
         if (string.IsNullOrEmpty(ent))
         {
            ent = FamilyInvalidChildren?.Where(x => x.Id == CurrentFile.EntityFor).Select(x => " " + x.Objet).SingleOrDefault();
         }

         if (string.IsNullOrEmpty(ent))
         {
            ent = "(supprimé)";
         }
      }
      return CurrentFile.FileType.GetDescription() + ent;
   }

   /// <summary>
   /// Returns the bare name of the selected child, looking in the valid children first; it gives
   /// null or empty when EntityFor matches neither list. The upload step shows it in its texts.
   /// </summary>
   private string? SelectedChild()
   {
      string ent = FamilyChildren?.Where(x => x.Id == CurrentFile.EntityFor)
             .Select(x => x.Objet).SingleOrDefault();
      if (string.IsNullOrEmpty(ent))
      {
         ent = FamilyInvalidChildren?.Where(x => x.Id == CurrentFile.EntityFor)
                .Select(x => x.Objet).SingleOrDefault();
      }
      return ent;
   }

   //---------------------Affichage-----------------------

   protected override void BuildRenderTree(RenderTreeBuilder builder)
   {
      // A render can happen before OnInitializedAsync finishes, so only the spinner is drawn until
      // then.
      if (!view.pageLoaded)
      {
         builder.OpenComponent<Spinner>(0);
         builder.AddAttribute(1, "BGColor", WebColor.Warning);
         builder.AddAttribute(2, "Width", "5em");
         builder.AddAttribute(3, "Height", "5em");
         builder.CloseComponent();
         return;
      }

      // The step bar is hidden below the md breakpoint, so on small screens navigation goes only
      // through the footer buttons.
      builder.OpenElement(10, "div");
      builder.AddAttribute(11, "class", "d-none d-md-block");
      builder.OpenComponent<Step>(12);
      builder.AddAttribute(13, "ChildContent", (RenderFragment) BuildStepItems);
      builder.CloseComponent();
      builder.CloseElement();

      builder.OpenElement(20, "div");
      builder.AddAttribute(21, "class", "mt-3");
      // Each step uses its own sequence number, so Blazor's diff treats a step change as replacing
      // one region with another.
      switch (view.Step)
      {
         case StepEnum.FileType:
            BuildFileTypeStep(builder, 22); break;
         case StepEnum.NeededFileType:
            BuildNeededFileTypeStep(builder, 23); break;
         case StepEnum.EntityFor:
            BuildEntityForStep(builder, 24); break;
         case StepEnum.AllowedSites:
            BuildAllowedSitesStep(builder, 25); break;
         case StepEnum.FileUpload:
            BuildFileUploadStep(builder, 26); break;
         case StepEnum.FileEdit:
            BuildFileEditStep(builder, 27); break;
      }
      builder.CloseElement();

      // The modal is always in the tree; its visibility comes from view.displayModalInfo.
      BuildInfoModal(builder, 30);
   }

   private void BuildStepItems(RenderTreeBuilder builder)
   {
      // FileType and NeededFileType share the first item, and a null isDisabled leaves Step_Item's
      // default.
      AddStepItem(builder, 0, StepEnum.FileType,
         view.Step == StepEnum.FileType || view.Step == StepEnum.NeededFileType,
         null, "Type de document");
      // Later items are disabled only for a new file (Id 0) until their prerequisite is set; a
      // file with a non-zero Id can jump freely.
      AddStepItem(builder, 1, StepEnum.EntityFor,
         view.Step == StepEnum.EntityFor,
         CurrentFile.Id == 0 && CurrentFile.FileType == FilesType.Aucun, "Individu");
      AddStepItem(builder, 2, StepEnum.AllowedSites,
         view.Step == StepEnum.AllowedSites,
         CurrentFile.Id == 0 && (CurrentFile.FileType == FilesType.Aucun || CurrentFile.EntityFor == 0 && EntityForNeeded()),
         "Permissions accès");
      AddStepItem(builder, 3, StepEnum.FileUpload,
         view.Step == StepEnum.FileUpload,
         CurrentFile.Id == 0 && !CurrentFile.SitesId.HasRows(), "Import");
      AddStepItem(builder, 4, StepEnum.FileEdit,
         view.Step == StepEnum.FileEdit,
         CurrentFile.Id == 0 && !CurrentFile.Data.HasRows(), "Validation");
   }

   /// <summary>
   /// OpenRegion gives each call its own sequence space, so the fixed numbers 0 to 4 inside do not
   /// clash between items. Each lambda captures its own step value.
   /// </summary>
   private void AddStepItem(RenderTreeBuilder builder, int sequence, StepEnum step, bool isActive, bool? isDisabled, string title)
   {
      builder.OpenRegion(sequence);
      builder.OpenComponent<Step_Item>(0);
      builder.AddAttribute(1, "IsActive", isActive);
      if (isDisabled.HasValue)
         builder.AddAttribute(2, "IsDisabled", isDisabled.Value);
      builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create(this, () => Step_Select(step)));
      builder.AddAttribute(4, "ChildContent", (RenderFragment) (content => content.AddContent(0, title)));
      builder.CloseComponent();
      builder.CloseRegion();
   }

   private void BuildFileTypeStep(RenderTreeBuilder builder, int sequence)
   {
      // A null list counts as zero required files.
      int fileNeededNb = (FileNeededAboList?.Count ?? 0) + (FileNeededNursList?.Count ?? 0);
      builder.OpenRegion(sequence);
      builder.OpenComponent<Panel>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment) (panel =>
      {
         panel.OpenElement(0, "div");
         panel.AddAttribute(1, "class", "p-2 p-sm-4");
         panel.AddMarkupContent(2, "<h6 class=\"text-secondary\">Quel type de fichier voulez vous déposer ?</h6>");
         panel.OpenElement(3, "div");
         panel.AddAttribute(4, "class", "mt-3");
         panel.OpenComponent<Radio>(5);
         panel.AddAttribute(6, "Vertical_Align", true);
         panel.AddAttribute(7, "SelectedId", CurrentFile.FileType == FilesType.Aucun ? -1 : (int) CurrentFile.FileType);
         panel.AddAttribute(8, "OnChange", EventCallback.Factory.Create<int>(this, RadioFileType_Change));
         panel.AddAttribute(9, "ChildContent", (RenderFragment) (radio =>
         {
            if (fileNeededNb > 0)
            {
               radio.AddMarkupContent(0, "Ces fichiers sont nécessaires pour poursuivre votre inscription :<br>");
               // Side effect during rendering: with required files present and no type picked,
               // FromFileNeeded is set. Since SelectedId is -1 for Aucun, the "required file"
               // entry appears selected and Next leads to NeededFileType.
               if (CurrentFile.FileType == FilesType.Aucun)
               {
                  CurrentFile.FromFileNeeded = true;
               }
               radio.OpenComponent<RadioItem>(1);
               radio.AddAttribute(2, "Id", -1);
               radio.AddAttribute(3, "ChildContent", (RenderFragment) (item =>
               {
                  item.OpenElement(0, "b");
                  item.AddContent(1, "Déposer un fichier requis (");
                  item.AddContent(2, fileNeededNb);
                  item.AddContent(3, ")");
                  item.CloseElement();
               }));
               radio.CloseComponent();
               radio.AddMarkupContent(4, "<br>");
            }
            AddFileTypeItems(radio, 5, FamilyFileTypes);
            radio.AddMarkupContent(6, "<br>");
            AddFileTypeItems(radio, 7, ChildFileTypes);
            radio.AddMarkupContent(8, "<br>Sur demande :<br>");
            AddFileTypeItems(radio, 9, OnDemandFileTypes);
         }));
         panel.CloseComponent();
         panel.CloseElement();
         panel.CloseElement();
      }));
      builder.CloseComponent();
      // The first step shows Close instead of Previous. Next is disabled only when no type is
      // chosen and no required file exists, because otherwise FromFileNeeded was set above.
      AddFooter(builder, 2, false, CurrentFile.FileType == FilesType.Aucun && fileNeededNb == 0);
      builder.CloseRegion();
   }

   private void AddFileTypeItems(RenderTreeBuilder builder, int sequence, FilesType[] fileTypes)
   {
      builder.OpenRegion(sequence);
      foreach (FilesType fileType in fileTypes)
      {
         builder.OpenComponent<RadioItem>(0);
         // The radio id is the enum's integer value, which RadioFileType_Change casts back to
         // FilesType.
         builder.AddAttribute(1, "Id", (int) fileType);
         builder.AddAttribute(2, "ChildContent", (RenderFragment) (item => item.AddContent(0, fileType.GetDescription())));
         builder.CloseComponent();
      }
      builder.CloseRegion();
   }

   private void BuildNeededFileTypeStep(RenderTreeBuilder builder, int sequence)
   {
      builder.OpenRegion(sequence);
      builder.OpenComponent<Panel>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment) (panel =>
      {
         panel.OpenElement(0, "div");
         panel.AddAttribute(1, "class", "p-2 p-sm-4");
         panel.AddMarkupContent(2, "<h6 class=\"text-secondary\">Quel type de fichier voulez vous importer ?</h6>");
         panel.OpenElement(3, "div");
         panel.AddAttribute(4, "class", "mt-3");
         panel.OpenComponent<Radio>(5);
         panel.AddAttribute(6, "Vertical_Align", true);
         // Selection is keyed by CurrentFile.Id, which RadioFileNeededType_Change sets to the
         // chosen entry's id.
         panel.AddAttribute(7, "SelectedId", CurrentFile.Id);
         panel.AddAttribute(8, "OnChange", EventCallback.Factory.Create<int>(this, RadioFileNeededType_Change));
         panel.AddAttribute(9, "ChildContent", (RenderFragment) (radio =>
         {
            AddFileNeededItems(radio, 0, "Requis pour abonnement :", FileNeededAboList);
            AddFileNeededItems(radio, 1, "Requis pour préinscription crèche :", FileNeededNursList);
         }));
         panel.CloseComponent();
         panel.CloseElement();
         panel.CloseElement();
      }));
      builder.CloseComponent();
      // Next stays disabled until an entry has given CurrentFile a concrete type.
      AddFooter(builder, 2, false, CurrentFile.FileType == FilesType.Aucun);
      builder.CloseRegion();
   }

   private void AddFileNeededItems(RenderTreeBuilder builder, int sequence, string title, List<FileNeededJson> filesNeeded)
   {
      // A missing or empty list renders nothing, including its heading.
      if (!filesNeeded.HasRows())
         return;
      builder.OpenRegion(sequence);
      builder.AddMarkupContent(0, "<div class=\"text-primary\">" + title + "<br></div>");
      foreach (FileNeededJson fileNeeded in filesNeeded)
      {
         builder.OpenComponent<RadioItem>(1);
         builder.AddAttribute(2, "Id", fileNeeded.Id);
         builder.AddAttribute(3, "ChildContent", (RenderFragment) (item => item.AddContent(0, fileNeeded.Description)));
         builder.CloseComponent();
      }
      builder.CloseRegion();
   }

   private void BuildEntityForStep(RenderTreeBuilder builder, int sequence)
   {
      builder.OpenRegion(sequence);
      builder.OpenComponent<Panel>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment) (panel =>
      {
         panel.OpenElement(0, "div");
         panel.AddAttribute(1, "class", "p-2 p-sm-4");
         // Family-level types show a note instead of choices; this branch is reached through a
         // step-bar jump.
         if (EntityForNeeded())
         {
            panel.OpenElement(2, "h6");
            panel.AddAttribute(3, "class", "text-secondary");
            panel.AddContent(4, "Pour quel ");
            panel.AddContent(5, ApiParameters.ChildTitle);
            panel.AddContent(6, " ?");
            panel.CloseElement();
            panel.OpenElement(7, "div");
            panel.OpenComponent<RadioObjetId>(8);
            panel.AddAttribute(9, "Color", WebColor.Info);
            panel.AddAttribute(10, "CurrentValue", CurrentFile.EntityFor);
            panel.AddAttribute(11, "Vertical_Align", true);
            panel.AddAttribute(12, "Items", FamilyChildren);
            panel.AddAttribute(13, "OnChange", EventCallback.Factory.Create<int>(this, ChildSelect_Change));
            panel.CloseComponent();
            panel.CloseElement();
         }
         else
         {
            panel.AddMarkupContent(14, "<p>Document associé à la famille</p>");
         }
         panel.CloseElement();
      }));
      builder.CloseComponent();
      // Next is disabled while a child is needed but EntityFor is still 0.
      AddFooter(builder, 2, true, EntityForNeeded() && CurrentFile.EntityFor == 0);
      builder.CloseRegion();
   }

   private void BuildAllowedSitesStep(RenderTreeBuilder builder, int sequence)
   {
      builder.OpenRegion(sequence);
      builder.OpenComponent<Panel>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment) (panel =>
      {
         panel.OpenElement(0, "div");
         panel.AddAttribute(1, "class", "p-2 p-sm-4");
         panel.AddMarkupContent(2, "<h6 class=\"text-secondary\">A qui voulez-vous donner accès au(x) fichier(s) ?</h6>");
         panel.OpenElement(3, "div");
         panel.AddAttribute(4, "class", "mt-3 d-flex flex-column");
         // "Tous" is offered when there are no sites or several; it shows as checked only when
         // SitesId is exactly { 0 }.
         if (RegisteredSites.Length == 0 || RegisteredSites.Length > 1)
         {
            panel.OpenElement(5, "div");
            panel.AddAttribute(6, "class", "d-flex");
            panel.OpenComponent<Checkbox_Bool>(7);
            panel.AddAttribute(8, "BGColor", WebColor.Warning);
            panel.AddAttribute(9, "Value", CurrentFile.SitesId.Count == 1 && CurrentFile.SitesId.First() == 0);
            panel.AddAttribute(10, "EventCallback", EventCallback.Factory.Create<bool>(this, value => SelectedSitesChange(0, value)));
            panel.AddAttribute(11, "ChildContent", (RenderFragment) (checkbox =>
            {
               checkbox.OpenComponent<Tooltip>(0);
               checkbox.AddAttribute(1, "style", "left: 100%;width: 400%;");
               checkbox.AddAttribute(2, "ChildContent", (RenderFragment) (label =>
               {
                  label.AddMarkupContent(0, "<span class=\"ms-1 me-2\">Tous</span>");
                  label.OpenElement(1, "i");
                  label.AddAttribute(2, "class", "fas fa-info-circle text-info cursor-pointer ms-1");
                  label.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => view.displayModalInfo = true));
                  // Prevents the browser's default click handling on the icon while it opens the
                  // info modal.
                  label.AddEventPreventDefaultAttribute(4, "onclick", true);
                  label.CloseElement();
               }));
               checkbox.AddAttribute(3, "TooltipContent", (RenderFragment) (tooltip =>
                  tooltip.AddContent(0, "Remarque : Même si vous cochez cette case, seules les personnes qui ont une raison d'avoir accès au document pourront le voir. Par exemple, une fiche de restauration ne sera partagée qu'avec les structures où l'enfant est susceptible de manger")));
               checkbox.CloseComponent();
            }));
            panel.CloseComponent();
            panel.CloseElement();
         }
         // Each checkbox passes its own site id to SelectedSitesChange and shows as checked when
         // SitesId contains that id.
         foreach (ObjetId site in RegisteredSites)
         {
            panel.OpenElement(12, "div");
            panel.OpenComponent<Checkbox_Bool>(13);
            panel.AddAttribute(14, "BGColor", WebColor.Info);
            panel.AddAttribute(15, "Value", CurrentFile.SitesId.Contains(site.Id));
            panel.AddAttribute(16, "EventCallback", EventCallback.Factory.Create<bool>(this, value => SelectedSitesChange(site.Id, value)));
            panel.AddAttribute(17, "ChildContent", (RenderFragment) (checkbox => checkbox.AddContent(0, site.Objet)));
            panel.CloseComponent();
            panel.CloseElement();
         }
         panel.CloseElement();
         panel.CloseElement();
      }));
      builder.CloseComponent();
      // Next is disabled until at least one site, or "all", is selected.
      AddFooter(builder, 2, true, !CurrentFile.SitesId.HasRows());
      builder.CloseRegion();
   }

   private void BuildFileUploadStep(RenderTreeBuilder builder, int sequence)
   {
      builder.OpenRegion(sequence);
      builder.OpenComponent<Panel>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment) (panel =>
      {
         panel.OpenElement(0, "div");
         panel.AddAttribute(1, "class", "p-2 p-sm-4");
         panel.OpenElement(2, "h6");
         panel.AddAttribute(3, "class", "text-secondary");
         panel.AddContent(4, "Veuillez sélectionner le document à importer pour ");
         panel.AddContent(5, SelectedChild());
         panel.AddContent(6, ", ou glissez-le dans cette zone");
         panel.CloseElement();
         panel.OpenElement(7, "div");
         panel.AddAttribute(8, "class", "mt-4");
         panel.OpenComponent<FileUploadDragDrop>(9);
         panel.AddAttribute(10, "OnFileListChange", EventCallback.Factory.Create<List<FileDataJson>>(this, FileUploadDragDrop_FileListChange));
         // Accepts one image or PDF file; the size limit is interpreted by FileUploadDragDrop.
         panel.AddAttribute(11, "FileTypesAccepted", new List<string> { ".jpg", ".jpeg", ".png", ".pdf" });
         panel.AddAttribute(12, "MaxFileCount", 1);
         panel.AddAttribute(13, "MaxFileSize", 3);
         panel.CloseComponent();
         // When the user comes back to this step, the name of the file already uploaded is shown,
         // unless the record is paper.
         if (!CurrentFile.Paper)
         {
            panel.AddContent(14, CurrentFile.FullName);
         }
         // The template list takes precedence over the form hint shown for the two "fiche" types.
         if (FileModels.HasRows())
         {
            panel.AddMarkupContent(15, "<small>Vous pouvez utiliser un modèle : </small>");
            panel.OpenComponent<Select>(16);
            panel.AddAttribute(17, "Label", "Modèle");
            panel.AddAttribute(18, "Value", "(Sélectionner...)");
            panel.AddAttribute(19, "ChildContent", (RenderFragment) (select =>
            {
               select.OpenElement(0, "div");
               select.AddAttribute(1, "class", "list-group dropdown_menu");
               foreach (Base_StrInt fileName in FileModels)
               {
                  select.OpenElement(2, "div");
                  select.AddAttribute(3, "class", "d-flex border");
                  select.OpenElement(4, "div");
                  select.AddAttribute(5, "class", "border-0 flex-grow-1");
                  select.OpenElement(6, "button");
                  select.AddAttribute(7, "class", "list-group-item list-group-item-action border-0");
                  // Each template button raises OnDownloadFileModel with its own entry.
                  select.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDownloadFileModel.InvokeAsync(fileName)));
                  select.AddContent(9, fileName.Str);
                  select.CloseElement();
                  select.CloseElement();
                  select.CloseElement();
               }
               select.CloseElement();
            }));
            panel.CloseComponent();
         }
         else if (CurrentFile.FileType == FilesType.FicheSanitaire || CurrentFile.FileType == FilesType.FicheInscription)
         {
            panel.OpenElement(20, "small");
            panel.AddMarkupContent(21, "Ce document est celui que vous avez reçu par mail, ou que vous pouvez télécharger depuis votre <a href=\"profile/f_profile\">profil</a>, puis signer.<br>Si vous avez fait des modifications récentes pour ");
            panel.AddContent(22, SelectedChild());
            panel.AddContent(23, ", vous devez attendre que le gestionnaire valide vos modifications.");
            panel.CloseElement();
         }
         panel.CloseElement();
         if (IsManager)
         {
            panel.OpenElement(24, "a");
            panel.AddAttribute(25, "class", "text-primary cursor-pointer");
            panel.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, FileUpload_PaperLink_Click));
            panel.AddMarkupContent(27, "<i class=\"fas fa-edit me-1\"></i>Document papier");
            panel.CloseElement();
         }
         panel.CloseElement();
      }));
      builder.CloseComponent();
      // For a new file, Next is disabled until data is uploaded or the paper link is used; an
      // existing file may go on without a new upload.
      AddFooter(builder, 2, true, CurrentFile.Id == 0 && CurrentFile.Data == null && !CurrentFile.Paper);
      builder.CloseRegion();
   }

   private void BuildFileEditStep(RenderTreeBuilder builder, int sequence)
   {
      builder.OpenRegion(sequence);
      // EditForm validates CurrentFile through DataAnnotationsValidator and calls FileEdit_Submit
      // only on a valid submit, triggered by the footer's submit button.
      builder.OpenComponent<EditForm>(0);
      builder.AddAttribute(1, "Model", CurrentFile);
      builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, FileEdit_Submit));
      builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>) (context => form =>
      {
         form.OpenComponent<Panel>(0);
         form.AddAttribute(1, "ChildContent", (RenderFragment) (panel =>
         {
            panel.OpenElement(0, "div");
            panel.AddAttribute(1, "class", "p-2 p-sm-4");
            panel.AddMarkupContent(2, "<h6 class=\"text-secondary\">Modifier les champs descriptifs</h6>");
            panel.OpenElement(3, "div");
            panel.AddAttribute(4, "class", "mt-3");
            panel.OpenComponent<DataAnnotationsValidator>(5);
            panel.CloseComponent();

            panel.OpenElement(6, "div");
            panel.AddAttribute(7, "class", "pb-2");
            if (CurrentFile.Paper)
            {
               panel.AddMarkupContent(8, "<small>Fichier format papier détenu par la structure</small>");
            }
            else
            {
               AddTextBox(panel, 9, "Nom du fichier :", CurrentFile.FullName,
                  value => CurrentFile.FullName = value, () => CurrentFile.FullName);
            }
            panel.CloseElement();

            panel.OpenElement(10, "div");
            panel.AddAttribute(11, "class", "pb-2");
            AddTextBox(panel, 12, "Description du fichier :", CurrentFile.Description,
               value => CurrentFile.Description = value, () => CurrentFile.Description);
            panel.AddMarkupContent(13, "<small>ne compléter que si utile (ex : page 1, recto,...)</small>");
            panel.CloseElement();

            panel.OpenElement(14, "div");
            panel.AddAttribute(15, "class", "pb-2");
            AddTextBox(panel, 16, "Mots clés (séparés par des virgules) :", CurrentFile.Keywords,
               value => CurrentFile.Keywords = value, () => CurrentFile.Keywords);
            panel.CloseElement();

            panel.CloseElement();
            panel.CloseElement();
         }));
         form.CloseComponent();
         // The footer here has Previous and Close plus a submit button, with no Next callback.
         AddFooter(form, 2, true, null, true);
      }));
      builder.CloseComponent();
      builder.CloseRegion();
   }

   private void AddTextBox(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
   {
      builder.OpenRegion(sequence);
      builder.OpenComponent<TextBoxFor>(0);
      builder.AddAttribute(1, "Label", label);
      builder.AddAttribute(2, "Value", value);
      builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
      builder.AddAttribute(4, "ValueExpression", valueExpression);
      builder.CloseComponent();
      builder.CloseRegion();
   }

   /// <summary>
   /// Layout: on the left, Previous when withPrevious is set, otherwise Close; on the right, Close
   /// (with Previous) and then either Valider or Next. A null nextDisabled leaves the button's
   /// default.
   /// </summary>
   private void AddFooter(RenderTreeBuilder builder, int sequence, bool withPrevious, bool? nextDisabled, bool submit = false)
   {
      builder.OpenRegion(sequence);
      builder.OpenElement(0, "div");
      builder.AddAttribute(1, "class", "mt-3");
      if (withPrevious)
      {
         // Previous and Close use different sequence numbers, so changing withPrevious replaces
         // the component instead of reusing it.
         AddButton(builder, 2, Button.Button_Type.Button, WebColor.Primary, WebSize.Medium, true, null,
            EventCallback.Factory.Create(this, ButtonPrevious_Click), PreviousText);
      }
      else
      {
         AddButton(builder, 3, Button.Button_Type.Button, WebColor.Primary, WebSize.Medium, true, null,
            EventCallback.Factory.Create(this, () => OnClose.InvokeAsync()), CloseText);
      }
      builder.OpenElement(4, "div");
      builder.AddAttribute(5, "class", "float-end d-inline");
      if (withPrevious)
      {
         AddButton(builder, 6, Button.Button_Type.Button, WebColor.Primary, WebSize.Medium, true, null,
            EventCallback.Factory.Create(this, () => OnClose.InvokeAsync()), CloseText);
      }
      // The submit button has no callback; clicking it submits the surrounding EditForm.
      if (submit)
      {
         AddButton(builder, 7, Button.Button_Type.Submit, WebColor.Secondary, WebSize.Medium, false, null,
            null, "<i class=\"fas fa-check me-2\"></i>Valider");
      }
      else
      {
         AddButton(builder, 8, Button.Button_Type.Button, WebColor.Secondary, WebSize.Medium, false, nextDisabled,
            EventCallback.Factory.Create(this, ButtonNext_Click), NextText);
      }
      builder.CloseElement();
      builder.CloseElement();
      builder.CloseRegion();
   }

   /// <summary>
   /// Optional attributes are left out when null, so the Button component's own defaults apply. The
   /// content is rendered as markup.
   /// </summary>
   private void AddButton(RenderTreeBuilder builder, int sequence, Button.Button_Type type, WebColor color, WebSize? size,
      bool outline, bool? disabled, EventCallback? callback, string content)
   {
      builder.OpenRegion(sequence);
      builder.OpenComponent<Button>(0);
      builder.AddAttribute(1, "Type", type);
      builder.AddAttribute(2, "BGColor", color);
      if (size.HasValue)
         builder.AddAttribute(3, "Size", size.Value);
      if (outline)
         builder.AddAttribute(4, "Outline", true);
      if (disabled.HasValue)
         builder.AddAttribute(5, "Disabled", disabled.Value);
      if (callback.HasValue)
         builder.AddAttribute(6, "EventCallback", callback.Value);
      builder.AddAttribute(7, "ChildContent", (RenderFragment) (text => text.AddMarkupContent(0, content)));
      builder.CloseComponent();
      builder.CloseRegion();
   }

   private void BuildInfoModal(RenderTreeBuilder builder, int sequence)
   {
      builder.OpenRegion(sequence);
      builder.OpenComponent<Modal>(0);
      builder.AddAttribute(1, "Show", view.displayModalInfo);
      builder.AddAttribute(2, "Color", WebColor.Primary);
      builder.AddAttribute(3, "OnClose", EventCallback.Factory.Create(this, () => view.displayModalInfo = false));
      builder.AddAttribute(4, "HeaderText", "Information");
      builder.AddAttribute(5, "ChildContent", (RenderFragment) (modal =>
      {
         modal.OpenElement(0, "center");
         modal.OpenComponent<Animate>(1);
         modal.AddAttribute(2, "Duration", 2);
         modal.AddAttribute(3, "Animation", WebAnimation.Swing);
         modal.AddAttribute(4, "ChildContent", (RenderFragment) (icon =>
            icon.AddMarkupContent(0, "<i class=\"fas fa-question fa-3x text-info\"></i>")));
         modal.CloseComponent();
         modal.OpenElement(5, "p");
         modal.AddAttribute(6, "class", "m-4");
         modal.AddMarkupContent(7, "Seules les personnes qui ont une raison d'avoir accès au fichier pourront le voir.<br> Par exemple, une fiche de restauration ne sera partagée qu'avec les structures où ");
         // The sentence is completed with the child title from ApiParameters, which is loaded
         // before any render reaches this modal.
         modal.AddContent(8, ApiParameters.ChildTitle_lela(false));
         modal.AddContent(9, " est susceptible de manger.");
         modal.CloseElement();
         AddButton(modal, 10, Button.Button_Type.Button, WebColor.Primary, null, false, null,
            EventCallback.Factory.Create(this, () => view.displayModalInfo = false),
            "<i class=\"fas fa-times me-2\"></i> Fermer");
         modal.CloseElement();
      }));
      builder.CloseComponent();
      builder.CloseRegion();
   }
}
