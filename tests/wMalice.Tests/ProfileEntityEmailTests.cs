/*
 * Tests the e-mail change modal, which sends a verification code to a new address before it
 * submits, and MailUtilities.IsValidEmail. The modal test follows the order the flow needs. An
 * invalid address sends nothing and shows an alert. A valid one calls OnSendCode and makes the
 * field read-only. The final submit passes the address and the typed code together.
 */
using AmiCommun;
using Bunit;
using pelroLin.Profile;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class ProfileEntityEmailTests : MaliceTestContext
{
   [Fact]
   public void BadMail_SendsNoCode_GoodMail_SendsCode_ThenValiderSubmitsMailAndCode()
   {
      var sent = new List<string>();
      var submitted = new List<string[]>();
      var cut = Render<Profile_EntityEmail_ModalUc>(p => p
         .Add(m => m.Model, new FamilyProfile_RespConjJson { Mail = "julie.martin@exemple.fr" })
         .Add(m => m.OnSendCode, sent.Add)
         .Add(m => m.OnSubmit, submitted.Add)
         .Add(m => m.OnClose, () => { }));
      void SendCode() => cut.FindAll("button").First(b => b.TextContent.Contains("Envoyer le code")).Click();

      // Input index 1 is the new address and index 2 is the code.
      cut.FindAll("input")[1].Change("julie.martin@");
      SendCode();
      Assert.Contains("Nouvelle adresse de messagerie invalide", cut.Find(".alert").TextContent);
      Assert.Empty(sent);

      cut.FindAll("input")[1].Change("julie@nouveau.fr");
      SendCode();
      Assert.Equal(new[] { "julie@nouveau.fr" }, sent);
      Assert.Empty(cut.FindAll(".alert"));
      // Once a code has been sent, the new address can no longer be edited.
      Assert.True(cut.FindAll("input")[1].HasAttribute("readonly"));

      cut.FindAll("input")[2].Change("482915");
      cut.Find("form").Submit();
      // OnSubmit receives one two-element array, with the new address first and the code second.
      Assert.Equal(new[] { "julie@nouveau.fr", "482915" }, Assert.Single(submitted));
   }

   [Theory]
   [InlineData("julie@nouveau.fr", true)]
   [InlineData("prenom.nom+famille@mairie.saint-malo.bzh", true)]
   [InlineData(null, false)]
   [InlineData("", false)]
   [InlineData("julie.nouveau.fr", false)]
   [InlineData("julie@nouveau", false)]
   [InlineData("julie@@nouveau.fr", false)]
   [InlineData("julie martin@nouveau.fr", false)]
   public void IsValidEmail_AcceptsOnlyNameAtDomainDotExtension(string mail, bool valid) =>
      Assert.Equal(valid, MailUtilities.IsValidEmail(mail));
}
