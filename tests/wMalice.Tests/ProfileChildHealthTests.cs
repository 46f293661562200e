/*
 * Checks the child health form: an empty submit raises a JS alert and scrolls to the doctor block,
 * unticking the food allergy clears the reason and behaviour typed for it, and filling the doctor,
 * phone and social security fields lets the submit through with the model marked validated. The
 * summaries show filled fields only, HTML-encoded.
 */
using AmiLite.Enums;
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class ProfileChildHealthTests : MaliceTestContext
{
   [Fact]
   public void Form_RefusesMissingDoctor_ClearsUntickedAllergy_ThenSubmits()
   {
      var model = new FamilyProfile_Child_HealthJson();
      FamilyProfile_Child_HealthJson submitted = null;
      // ChildIndex 1 suffixes field ids, such as #Dr1 and #NumSecSoc1.
      var cut = Render<Profile_Child_HealthUc>(p => p.Add(c => c.Model, model).Add(c => c.ChildIndex, 1)
         .Add(c => c.OnSubmit, m => submitted = m));
      cut.WaitForAssertion(() => Assert.Contains("concernant l'enfant", cut.Markup));
      Assert.Contains("* renseignements obligatoires", cut.Markup);

      cut.Find("form").Submit();
      JSInterop.VerifyInvoke("alert");
      Assert.Equal("DrDiv", JSInterop.VerifyInvoke("scrollToFragmentWithSmooth").Arguments[0]);
      Assert.Null(submitted);

      // Checkbox 4 is the food allergy; ticking it shows the inputs for its reason and behaviour.
      cut.FindAll("input[type=checkbox]")[4].Change(true);   // allergie alimentaire
      cut.FindAll("input[id^=ReasonFood]")[0].Change("arachide");
      cut.FindAll("input[id^=BehaviorFood]")[0].Change("adrénaline");
      cut.FindAll("input[type=checkbox]")[4].Change(false);
      // After unticking, every food problem entry has an empty reason and solution.
      Assert.All(model.Allergies.FoodPbs, x => Assert.Equal("", x.Pb + x.Solution));

      cut.Find("#Dr1").Change("Dr Martin");
      cut.Find("#DrPhone1").Change("0102030405");
      cut.Find("#NumSecSoc1").Change("1 23 45");
      // The required-fields note disappears once the required fields are filled.
      Assert.DoesNotContain("* renseignements obligatoires", cut.Markup);
      cut.Find("form").Submit();

      Assert.Same(model, submitted);
      Assert.Equal(NonOui.Oui, model.ValidatedByFamily);
   }

   /// <summary>
   /// Entries without problem text add nothing; a medication allergy shows its solution in
   /// parentheses.
   /// </summary>
   public static TheoryData<FamilyProfile_Child_HealthJson, string> Summaries => new()
   {
      { new(), "" },
      { new() { Allergies = new() { FoodPbs = [new(), new(), new()] } }, "" },
      { new() { MDPH = NonOui.Oui, Dr = "Dr <Martin>" }, "<b>Handicap Reconnu MDPH :</b> Oui<br><b>Médecin traitant :</b> Dr &lt;Martin&gt;" },
      { new() { Allergies = new() { Asthme = NonOui.Oui, MedPbs = [new(), new() { Pb = "pénicilline", Solution = "appeler le 15" }] } },
        "<b>Asthme :</b> Oui<br><b>Allergie médicamenteuse :</b> pénicilline (conduite à tenir : appeler le 15)" },
   };

   [Theory, MemberData(nameof(Summaries))]
   public void ToHtmlString_ShowsFilledFieldsOnly(FamilyProfile_Child_HealthJson card, string expected) =>
      Assert.Equal(expected, card.ToHtmlString());
}
