/*
 * Checks the child diet form and its HTML summary. The free-text restriction field stays disabled
 * until Autre is selected, a submit with Autre and no text is refused, and a valid submit hands
 * back the same model marked as validated by the family.
 */
using AmiLite.Enums;
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;
using Food = wPostGet_All.FamilyProfile_Child_FoodJson;

namespace wMalice.Tests;

public class ProfileChildFoodTests : MaliceTestContext
{
   [Fact]
   public void Form_RefusesOtherWithoutExplanation_ThenSubmits()
   {
      var model = new Food();
      Food submitted = null;
      // ChildIndex 2 suffixes the field id, hence #FoodSpec2.
      var cut = Render<Profile_Child_FoodUc>(p => p.Add(c => c.Model, model).Add(c => c.ChildIndex, 2).Add(c => c.OnSubmit, m => submitted = m));
      Assert.True(cut.Find("#FoodSpec2").HasAttribute("disabled"));

      cut.Find("select").Change("Autre");
      Assert.False(cut.Find("#FoodSpec2").HasAttribute("disabled"));
      cut.Find("form").Submit();
      Assert.Contains("Veuillez bien renseigner les restrictions !", cut.Markup);
      Assert.Null(submitted);

      cut.Find("#FoodSpec2").Change("Sans gluten");
      cut.Find("form").Submit();
      Assert.Same(model, submitted);
      Assert.Equal((Food.FoodRestriction.Autre, NonOui.Oui), (model.Restrict, model.ValidatedByFamily));
   }

   /// <summary>
   /// An empty card gives no summary; free text follows a line break and is HTML-encoded.
   /// </summary>
   public static TheoryData<Food, string> Summaries => new()
   {
      { new(), "" },
      { new() { ValidatedByFamily = NonOui.Oui }, "<b>Régime :</b> Aucune restriction" },
      { new() { Restrict = Food.FoodRestriction.Autre, Spec = "Sans <gluten>" }, "<b>Régime :</b> Autre (à préciser)<br>Sans &lt;gluten&gt;" },
   };

   [Theory, MemberData(nameof(Summaries))]
   public void ToHtmlString_ShowsTheDiet(Food card, string expected) => Assert.Equal(expected, card.ToHtmlString());
}
