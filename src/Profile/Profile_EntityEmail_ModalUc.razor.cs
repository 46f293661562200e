using AmiCommun;
using AmiLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using wMalice_Components;
using wPostGet_All;

namespace pelroLin.Profile;

public partial class Profile_EntityEmail_ModalUc
{
   // mail && code utilisé pour le binding des inputs
   private Base_2str MailAndVerifCode = new();

   private bool codeSent; // true quand on a transmis le code de vérification à l'intéressé
   private bool mailChecked; // true quand on connait le format de la nouvelle adresse

   [Parameter]
   public bool ErrorSendingMail { get; set; } // pour informer le call si l'envoi de mail a bien fonctionné

   [Parameter]
   public string CurrentLogin { get; set; } // mail actuelle

   [Parameter]
   public FamilyProfile_RespConjJson Model { get; set; }

   [Parameter]
   public EventCallback<string[]> OnSubmit { get; set; } // callback appelé à la validation - retourne le nouveau mail && code vérif

   [Parameter]
   public EventCallback<string> OnSendCode { get; set; } // callback appelé au clic sur le btn

   [Parameter]
   public EventCallback OnClose { get; set; }

   private List<string> ListError { get; set; }

   // Pour détecter si le mail est changé - permet de vérifier le format de la nouvelle adresse
   private EditContext editContext = null!;

   /// <summary>
   /// The EditContext wraps MailAndVerifCode itself, so an edit to either the address or the code
   /// raises OnFieldChanged. It must exist before the first render, which is why it is built here
   /// and not lazily.
   /// </summary>
   protected override void OnInitialized()
   {
       editContext = new EditContext(MailAndVerifCode);
       editContext.OnFieldChanged += CheckMailValid;
       base.OnInitialized();
   }

   // ErrorSendingMail arrive du call à son rendu, parfois après la fin de onSendCode : un échec annule alors l'envoi du code
   protected override void OnParametersSet()
   {
      if (ErrorSendingMail)
         codeSent = false;
   }

   /// <summary>
   /// Only acts while no code has been sent. Nothing in this class sets mailChecked back to false,
   /// so it stays true once an address has passed the format check.
   /// </summary>
   private void CheckMailValid(object sender, FieldChangedEventArgs e)
   {
      if ( ! codeSent)
      {
         if ( ! string.IsNullOrEmpty(MailAndVerifCode.Str1) && MailUtilities.IsValidEmail(MailAndVerifCode.Str1))
         {
            mailChecked = true;
            StateHasChanged();
         }
      }
   }

   // On désinscrit les handlers quand on sort
   public void Dispose()
   {
      editContext.OnFieldChanged -= CheckMailValid;
   }

   private async Task onSubmit()
   {
      ListError = new List<string>();

      // return Mail + Verif
      if (string.IsNullOrEmpty(MailAndVerifCode.Str1))
         ListError.Add("Nouvelle adresse de messagerie vide");

      if ( ! MailUtilities.IsValidEmail(MailAndVerifCode.Str1))
         ListError.Add("Nouvelle adresse de messagerie invalide");

      // On ajoute le controle sur le code de vérification seulement si le mail n'est pas vérifié
      if ( ! mailChecked && string.IsNullOrEmpty(MailAndVerifCode.Str2))
         ListError.Add("Code de vérification non rempli");

      // OnSubmit gets a two-element array: index 0 is the new address and index 1 the verification
      // code. The code may be empty when mailChecked is true.
      if ( ! ListError.HasRows())
         await OnSubmit.InvokeAsync(new string[] { MailAndVerifCode.Str1, MailAndVerifCode.Str2 });
   }

   private async Task onSendCode()
   {
      // Cleared before the send so that the test after the await only sees a failure from this
      // attempt, not one left over from an earlier send.
      ErrorSendingMail = false;

      ListError = new List<string>();

      if (string.IsNullOrEmpty(MailAndVerifCode.Str1))
         ListError.Add("Nouvelle adresse de messagerie vide");
      else if ( ! MailUtilities.IsValidEmail(MailAndVerifCode.Str1))
         ListError.Add("Nouvelle adresse de messagerie invalide");

      if ( ! ListError.HasRows())
      {
         await OnSendCode.InvokeAsync(MailAndVerifCode.Str1);

         // ErrorSendingMail ne peut pas être mis à jour dans l'appel (la variable est reçue par value par le call - pas ref
         if ( ! ErrorSendingMail)
            codeSent = true;
      }
   }

}
