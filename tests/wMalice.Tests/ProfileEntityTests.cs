/*
 * Tests the parent or spouse modal: validation before submit, clearing of a birth name that only
 * repeats the name, address suggestions, and EntityErrorList by role. A second class points the
 * address service at a missing path. It checks that a failing service lists nothing and leaves the
 * form in place.
 */
using AmiLite.Enums;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class ProfileEntityTests : MaliceTestContext
{
   /// <summary>
   /// A responsible parent with every field that EntityErrorList requires for that role, so its
   /// list is empty.
   /// </summary>
   private static FamilyProfile_RespConjJson Parent(ForWho role = ForWho.Responsable) => new()
   {
      Role = role, Quality = Quality.Mere, Gender = Gender.Girl, Name = "Martin", Firstname = "Julie",
      Address1 = "8 Rue de la Paix", CP_ = "75002", Town = "Paris", Mail = "julie.martin@exemple.fr",
      PhoneStr = "0601020304", CatSocPro = CatSocPro.Employe,
   };

   /// <summary>
   /// Each submitted model is appended, so tests can check that nothing was sent or that exactly
   /// one instance was.
   /// </summary>
   private IRenderedComponent<Profile_Entity_ModalUc> RenderModal(FamilyProfile_RespConjJson model, List<FamilyProfile_RespConjJson> submitted) =>
      Render<Profile_Entity_ModalUc>(p => p
         .Add(m => m.Model, model)
         .Add(m => m.Id, "R")
         .Add(m => m.IsConjoint, false)
         .Add(m => m.OnSubmit, submitted.Add)
         .Add(m => m.OnClose, () => { }));

   /// <summary>Choisit une proposition sans qu'un rendu de la zone de recherche ne s'intercale entre la recherche du bouton et le clic.</summary>
   internal static void Pick<T>(IRenderedComponent<T> cut, int index) where T : Microsoft.AspNetCore.Components.IComponent =>
      cut.InvokeAsync(() => cut.FindAll(".list-group button")[index].Click()).Wait();

   [Fact]
   public void Valider_ShowsMissingField_ThenSubmitsAndClearsBirthnameEqualToName()
   {
      var model = Parent();
      model.Name = "";
      // The trailing space means the birth name matches the name only once trimmed; after a
      // successful submit it is cleared to an empty string.
      model.Birthname = "Martin ";
      var submitted = new List<FamilyProfile_RespConjJson>();
      var cut = RenderModal(model, submitted);

      cut.Find("form").Submit();
      // Messages read as role label, colon, field label and obligatoire, the same shape
      // EntityErrorList returns.
      Assert.Contains("Responsable : Nom d'usage obligatoire", cut.Find(".alert").TextContent);
      Assert.Empty(submitted);

      cut.Find("#Profile_EntityRName").Change("Martin");
      cut.Find("form").Submit();

      Assert.Same(model, Assert.Single(submitted));
      Assert.Equal("", model.Birthname);
      Assert.Empty(cut.FindAll(".alert"));
   }

   [Fact]
   public void AddressSearch_ListsSuggestionsBestFirst_AndPickFillsFields()
   {
      var model = Parent();
      var cut = RenderModal(model, new());

      // Searching "12" lists nothing, whereas the longer text below does.
      cut.FindAll("input[type=search]")[0].Input("12");
      Assert.Empty(cut.FindAll(".list-group button"));

      cut.FindAll("input[type=search]")[0].Input("12 Rue de la Rép");
      // The test waits for suggestions from the address service; each reads street - postcode -
      // town.
      cut.WaitForAssertion(() => Assert.Equal("12 Rue de la République - 69002 - Lyon", cut.Find(".list-group button").TextContent));
      // Picking fills street, postcode and town together and empties the list.
      Pick(cut, 0);
      Assert.Equal(("12 Rue de la République", "69002", "Lyon"), (model.Address1, model.CP_, model.Town));
      Assert.Empty(cut.FindAll(".list-group button"));

      // The third search field is the town; its suggestions read town - postcode and come as
      // 69001, 69007, 69002, so they are not sorted by postcode.
      cut.FindAll("input[type=search]")[2].Input("Lyon");
      cut.WaitForAssertion(() => Assert.Equal(new[] { "Lyon - 69001", "Lyon - 69007", "Lyon - 69002" }, cut.FindAll(".list-group button").Select(b => b.TextContent)));
      Pick(cut, 0);
      Assert.Equal(("69001", "Lyon"), (model.CP_, model.Town));
   }

   [Fact]
   public void EntityErrorList_RequiresWhatTheFormDoesNotMarkOptional()
   {
      // With the flags true, false, false, the complete parent has no errors and the empty one has
      // ten, listed in form order.
      Assert.Empty(Parent().EntityErrorList("Responsable", true, false, false));

      var empty = new FamilyProfile_RespConjJson();
      Assert.Equal(new[] { "Qualité", "Genre", "Nom d'usage", "Prénom", "Adresse", "Code postal", "Ville", "Mail", "Téléphone 1", "Catégorie socio-professionnelle" }
         .Select(f => $"Responsable : {f} obligatoire"), empty.EntityErrorList("Responsable", true, false, false));

      // Parent décédé : l'identité seule
      var defunt = Parent(ForWho.Defunt);
      // A deceased parent passes with no address, mail, phone or socio-professional category.
      defunt.Address1 = defunt.Mail = defunt.PhoneStr = null;
      defunt.CatSocPro = CatSocPro.None;
      Assert.Empty(defunt.EntityErrorList("Defunt", true, true, true));

      // Le mail du conjoint n'est pas modifiable : vide accepté, mal formé refusé
      var conjoint = Parent(ForWho.Conjoint);
      conjoint.Mail = null;
      Assert.Empty(conjoint.EntityErrorList("Conjoint", true, false, false));
      // A malformed mail is reported as invalid, without the obligatoire suffix.
      conjoint.Mail = "julie.martin@";
      Assert.Equal(new[] { "Conjoint : Mail invalide" }, conjoint.EntityErrorList("Conjoint", true, false, false));
   }
}

public class ProfileEntityAddressErrorTests : MaliceTestContext
{
   /// <summary>Le service d'adresses répond par une erreur (ici 404, sans JSON).</summary>
   protected override Task BeforeStartAsync()
   {
      // Redirects AddressApiUrl before the tests of this class render anything.
      Services.GetRequiredService<IConfiguration>()["AddressApiUrl"] = ServerUrl + "/absent/";
      return Task.CompletedTask;
   }

   [Fact]
   public async Task AddressSearch_ServiceError_ListsNothing_AndKeepsTheForm()
   {
      var cut = Render<Profile_Entity_ModalUc>(p => p.Add(m => m.Model, new FamilyProfile_RespConjJson()).Add(m => m.Id, "R").Add(m => m.OnClose, () => { }));

      // Each search field is awaited in turn, so every request has finished before the assertions
      // run.
      foreach (int field in new[] { 0, 1, 2 })
         await cut.FindAll("input[type=search]")[field].InputAsync(new ChangeEventArgs { Value = "12 Rue de la Rép" });

      Assert.Empty(cut.FindAll(".list-group button"));
      // All three search fields still render after the failed requests.
      Assert.Equal(3, cut.FindAll("input[type=search]").Count);
   }
}
