/*
 * Code-behind for a Blazor component that edits one child's food entry: onSubmit checks the entry,
 * raises showAlert when it fails, and otherwise marks it family-validated and passes the same
 * Model to the parent through OnSubmit.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using wMalice_Components;
using AmiLite.Enums;
using AmiLite.HtmlOptions;
using static wMalice_Components.Button;
using static wMalice_Components.Alert;


namespace pelroLin.Profile
{
   public partial class Profile_Child_FoodUc
   {


      #region Paramters


      [Parameter]
      public wPostGet_All.FamilyProfile_Child_FoodJson Model { get; set; }

      [Parameter]
      public int ChildIndex { get; set; }
      
      [Parameter]
      public EventCallback<wPostGet_All.FamilyProfile_Child_FoodJson> OnSubmit { set; get; }

      [Parameter]
      public EventCallback OnClose { set; get; }


      #endregion
      private async Task onSubmit()
      {
         // Choosing Autre requires a non-blank Spec; whitespace alone counts as missing.
         if (Model.Restrict == wPostGet_All.FamilyProfile_Child_FoodJson.FoodRestriction.Autre &&
            String.IsNullOrWhiteSpace(Model.Spec))
         {
            showAlert = true;
            return;
         }

         // Set only after validation passes, so a rejected entry keeps its previous flag.
         Model.ValidatedByFamily = NonOui.Oui;

         await OnSubmit.InvokeAsync(Model);
      }

      /// <summary>
      /// Never reset here, so the alert stays set after a later successful submit.
      /// </summary>
      private bool showAlert = false;
   }
}
