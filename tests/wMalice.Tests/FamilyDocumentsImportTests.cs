/*
 * Drives the document import wizard: pick a type, then, where needed, a child and the sites
 * allowed to see the file, then upload and validate. Show renders it with fixed sites and children
 * and keeps the result in cut, and OnSave stores the submitted file in saved for the asserts.
 * Check, ActiveStep, Upload and ClickButton all act on cut, so Show must run first.
 */
using AmiLite;
using AmiLite.Enums;
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using pelroLin.Files;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class FamilyDocumentsImportTests : MaliceTestContext
{
   private IRenderedComponent<FamilyDocuments_Import> cut;
   private EntityFileJson saved;

   /// <summary>
   /// Site ids 1 and 2 are what SitesId holds after a permissions choice; count sets how many sites
   /// are registered, which decides whether the permissions step appears.
   /// </summary>
   private static ObjetId[] Sites(int count) =>
      new[] { new ObjetId("Crèche Les Lutins", 1), new ObjetId("Halte-garderie Les Loupiots", 2) }.Take(count).ToArray();

   private void Show(EntityFileJson file, int sites, Action<ComponentParameterCollectionBuilder<FamilyDocuments_Import>> more = null) =>
      cut = Render<FamilyDocuments_Import>(p =>
      {
         p.Add(x => x.CurrentFile, file);
         p.Add(x => x.RegisteredSites, Sites(sites));
         p.Add(x => x.FamilyChildren, new[] { new ObjetId("Léa", 10), new ObjetId("Tom", 11) });
         p.Add(x => x.FamilyInvalidChildren, new[] { new ObjetId("Zoé", 12) });
         p.Add(x => x.OnSave, f => saved = f);
         more?.Invoke(p);
      });

   /// <summary>
   /// Matches the whole trimmed text of a .form-check, so labels must be exact; First throws when
   /// none matches.
   /// </summary>
   private void Check(string label) =>
      cut.FindAll(".form-check").First(d => d.TextContent.Trim() == label).QuerySelector("input").Change(true);


   private string ActiveStep => cut.Find(".nav-link.active").TextContent;

   private void Upload(string name) =>
      cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1, 2, 3 }, name));

   [Fact]
   public void ChildDocument_WalksToSave()
   {
      Show(new EntityFileJson(), 2);

      Check("Certificat médical");
      ClickButton(cut, "Suivant");
      Assert.Contains("Pour quel enfant ?", cut.Markup);
      Check("Léa");
      ClickButton(cut, "Suivant");
      cut.Find(".fa-info-circle").Click();
      Assert.Contains("une fiche de restauration ne sera partagée qu'avec les structures où l'enfant est susceptible de manger", cut.Markup);
      cut.Find(".modal-body button").Click();
      Assert.Empty(cut.FindAll(".modal"));
      Check("Halte-garderie Les Loupiots");
      ClickButton(cut, "Suivant");
      Upload("certificat.pdf");
      // The upload alone moves the wizard to Validation, with no Suivant click.
      cut.WaitForAssertion(() => Assert.Equal("Validation", ActiveStep));
      cut.FindAll("input")[1].Change("Recto");
      cut.FindAll("input")[2].Change("santé, vaccins");
      cut.Find("form").Submit();

      // 10 is Léa and 2 the Halte-garderie, the child and site checked above; Data holds the three
      // uploaded bytes.
      Assert.Equal((FilesType) 3, saved.FileType);
      Assert.Equal(10, saved.EntityFor);
      Assert.Equal(new List<int> { 2 }, saved.SitesId);
      Assert.Equal(new byte[] { 1, 2, 3 }, saved.Data);
      Assert.Equal(("certificat.pdf", "Recto", "santé, vaccins"), (saved.FullName, saved.Description, saved.Keywords));
   }

   [Fact]
   public void RequiredFile_AsksModels_ThenSavesPaper()
   {
      FilesType asked = FilesType.Aucun;
      Base_StrInt downloaded = null;
      var needed = new List<FileNeededJson> { new FileNeededJson { Id = 50, FileType = FilesType.DossierPreInscriptionCreche, EntityFor = 11, Description = "Dossier de Tom" } };
      Show(new EntityFileJson(), 1, p =>
      {
         p.Add(x => x.FileNeededNursList, needed);
         p.Add(x => x.IsManager, true);
         p.Add(x => x.OnAskFileModels, t => asked = t);
         p.Add(x => x.OnDownloadFileModel, m => downloaded = m);
      });

      Assert.Contains("Déposer un fichier requis (1)", cut.Markup);
      ClickButton(cut, "Suivant");
      Check("Dossier de Tom");
      // Checking the required file raises OnAskFileModels with its type; the test then supplies
      // FileModels by re-rendering.
      Assert.Equal(FilesType.DossierPreInscriptionCreche, asked);
      var model = new Base_StrInt { Str = "dossier_creche.pdf" };
      cut.Render(p => p.Add(x => x.FileModels, new[] { model }));
      ClickButton(cut, "Suivant");
      Assert.Equal("Import", ActiveStep);
      ClickButton(cut, "dossier_creche.pdf");
      Assert.Same(model, downloaded);
      // This link switches to paper mode, where the form submits without any upload and the
      // description defaults to the type name plus Tom, the child with id 11.
      cut.Find("a.text-primary").Click();
      Assert.Contains("Fichier format papier détenu par la structure", cut.Markup);
      Assert.Equal("Dossier de préinscription crèche Tom", cut.Find("input").GetAttribute("value"));
      cut.Find("form").Submit();

      Assert.Equal((0, FilesType.DossierPreInscriptionCreche, 11, true), (saved.Id, saved.FileType, saved.EntityFor, saved.Paper));
      Assert.Equal(new List<int> { 0 }, saved.SitesId);
      Assert.Equal("", saved.Description);   // la description par défaut n'est pas enregistrée
   }

   /// <summary>
   /// Ids 0 and 99 match no listed child, and 12 is Zoé, an invalid child. With one site the
   /// permissions step is skipped, and Justificatif de domicile with child 0 never reaches
   /// Individu.
   /// </summary>
   [Theory]
   [InlineData("Justificatif de domicile", 0, 1, "Import", "Justificatif de domicile")]
   [InlineData("Justificatif de domicile", 0, 2, "Permissions accès,Import", "Justificatif de domicile")]
   [InlineData("Certificat médical", 12, 2, "Individu,Permissions accès,Import", "Certificat médical Zoé")]
   [InlineData("Certificat médical", 99, 1, "Individu,Import", "Certificat médical(supprimé)")]
   public void Steps_SkipIndividuAndPermissions_AndDescriptionDefaults(string type, int child, int sites, string steps, string description)
   {
      Show(new EntityFileJson { EntityFor = child, SitesId = new List<int> { 0 } }, sites);
      Check(type);
      var forward = new List<string>();
      // Records the step reached after each Suivant until Import; for Zoé on two sites this gives
      // Individu, Permissions accès, Import.
      while (ActiveStep != "Import")
      {
         ClickButton(cut, "Suivant");
         forward.Add(ActiveStep);
      }
      Assert.Equal(steps, string.Join(",", forward));

      Upload("doc.png");
      cut.WaitForAssertion(() => Assert.Equal(description, cut.FindAll("input")[1].GetAttribute("value")));

      var back = new List<string>();
      while (ActiveStep != "Type de document")
      {
         ClickButton(cut, "Précédent");
         back.Add(ActiveStep);
      }
      forward.Reverse();
      // The upload leaves Import, so the first Précédent lands back on it, and both Skip(1) calls
      // drop that Import. For Zoé, reversed forward is Import, Permissions accès, Individu; it
      // becomes Permissions accès, Individu, Type de document, which must equal back after its
      // first entry.
      Assert.Equal(forward.Skip(1).Append("Type de document"), back.Skip(1));
   }
}
