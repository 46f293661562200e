/*
 * Renders a Blazor modal form for editing a FamilyProfile_HomeJson supplied by the parent. An
 * EditForm wraps Profile_HomeUc, an Annuler button and a Valider button. Once the form's own
 * validation passes, ValidSubmit checks the model through HomeErrorList, passing whether the
 * chosen organisme has Id 1. Any errors are kept in ListError and shown in a danger Alert above
 * the form on the next render; with no errors, the model goes to OnSubmit.
 */
using System.Collections.Generic;
using System.Linq;
using AmiCommun;
using AmiLite;
using AmiLite.HtmlOptions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using wMalice_Components;
using wPostGet_All;

namespace pelroLin.Profile
{
   public class Profile_Home_ModalUc : ComponentBase
   {
      private bool               PageLoaded = false;
      /// <summary>
      /// Error decides whether the alert is drawn; ListError stays null until the first submit and
      /// is read only while Error is true.
      /// </summary>
      private bool               Error      = false;
      private List<string>       ListError;
      [Parameter] public FamilyProfile_HomeJson    Model   { get; set; }
      [Parameter] public ObjetIdPlus[]       Organismes           { get; set; }
      [Parameter] public EventCallback<FamilyProfile_HomeJson> OnSubmit { get; set; }
      [Parameter] public EventCallback                   OnClose  { get; set; }

      #region methodes
      protected override void OnInitialized()
      {
         PageLoaded = true;
      }
      private void ValidSubmit()
      {
         // An empty Organisme skips the lookup, so selectedOrg is null; a null Organisme is not
         // equal to "" and still reaches SelectedOrg.
         var selectedOrg = Model.Organisme =="" ? null : Model.SelectedOrg(Organismes);
         // With no selected organisme the null-conditional yields a null Id, which never equals 1,
         // so isCaf is false.
         bool isCaf      = selectedOrg?.Id == 1;
         ListError = Model.HomeErrorList(isCaf, true);

         // Each submit replaces ListError and resets Error, so fixing the inputs clears the alert
         // on the next valid submit.
         if (ListError.Any())
         {
            Error = true;
         }
         else
         {
            Error = false;

            // Only an empty error list hands the model to the parent; this component does not
            // close itself.
            OnSubmit.InvokeAsync(Model);
         }      
      }
      #endregion

      #region rendu
      protected override void BuildRenderTree(RenderTreeBuilder builder)
      {
         // Sequence numbers are tied to source positions for Blazor's diffing, so 15 to 18 repeat
         // for every error rather than counting up.
         builder.OpenComponent<EditForm>(0);
         builder.AddAttribute(1, "Model", Model);
         builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ValidSubmit));
         builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => form =>
         {
            if (Error)
            {
               form.OpenElement(4, "div");
               form.AddAttribute(5, "style", "animation-name: headshake;animation-duration:0.2s;animation-iteration-count:3.5;");
               form.OpenComponent<Alert>(6);
               form.AddAttribute(7, "Title", "Validation Impossible");
               form.AddAttribute(8, "BGColor", WebColor.Danger);
               form.AddAttribute(9, "ChildContent", (RenderFragment)(alert =>
               {
                  alert.OpenElement(10, "div");
                  alert.AddAttribute(11, "class", "d-flex align-items-center");
                  alert.AddMarkupContent(12, "<i class=\"fas fa-exclamation fa-2x me-5\"></i>\r\n               ");
                  alert.OpenElement(13, "p");
                  alert.AddAttribute(14, "class", "text-center");
                  // Each error becomes its own block-level span with an arrow icon, so two errors
                  // give two stacked lines.
                  foreach (string error in ListError)
                  {
                     alert.OpenElement(15, "span");
                     alert.AddAttribute(16, "style", "display:block;");
                     alert.AddMarkupContent(17, "<i class=\"fas fa-angle-right me-2\"></i>");
                     alert.AddContent(18, error);
                     alert.CloseElement();
                  }
                  alert.CloseElement();
                  alert.CloseElement();
               }));
               form.CloseComponent();
               form.CloseElement();
            }

            // The editing fields share the same Model instance that EditForm validates and that
            // OnSubmit receives.
            form.OpenComponent<Profile_HomeUc>(19);
            form.AddAttribute(20, "Model", Model);
            form.AddAttribute(21, "Organismes", Organismes);
            form.CloseComponent();
            form.AddMarkupContent(22, "\r\n   ");

            form.OpenElement(23, "div");
            form.AddAttribute(24, "class", "mt-3 float-end");

            form.OpenComponent<Button>(25);
            form.AddAttribute(26, "BGColor", WebColor.Secondary);
            form.AddAttribute(27, "Type", Button.Button_Type.Button);
            form.AddAttribute(28, "Outline", true);
            // Annuler only forwards to OnClose and leaves Model, Error and ListError as they are.
            form.AddAttribute(29, "EventCallback", EventCallback.Factory.Create(this, () => OnClose.InvokeAsync()));
            form.AddAttribute(30, "ChildContent", (RenderFragment)(button =>
            {
               button.AddMarkupContent(31, "<i class=\"fas fa-times me-2\"></i>\r\n         Annuler\r\n      ");
            }));
            form.CloseComponent();
            form.AddMarkupContent(32, "\r\n      ");

            form.OpenComponent<Button>(33);
            form.AddAttribute(34, "BGColor", WebColor.Success);
            // This Submit-typed button is what triggers the EditForm and, through OnValidSubmit,
            // ValidSubmit.
            form.AddAttribute(35, "Type", Button.Button_Type.Submit);
            form.AddAttribute(36, "CustomClass", "me-2");
            form.AddAttribute(37, "ChildContent", (RenderFragment)(button =>
            {
               button.AddMarkupContent(38, "<i class=\"fas fa-check me-2\"></i>\r\n         Valider\r\n      ");
            }));
            form.CloseComponent();

            form.CloseElement();
         }));
         builder.CloseComponent();
      }
      #endregion
   }
}
