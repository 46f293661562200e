/*
 * Backs a child-profile modal: the parent supplies the child record and display flags, and
 * submitting validates the child, then passes it back through OnSubmit. Validation stores
 * ChildErrorList's result in ListError. Managers submit regardless of errors.
 */
using Microsoft.AspNetCore.Components;
using AmiLite.HtmlOptions;
using static wMalice_Components.Button;
using System.Collections.Generic;
using wPostGet_All;
using AmiCommun;

namespace pelroLin.Profile;

public partial class Profile_Child_ModalUc: ComponentBase {
   
   #region Parameters

      [Parameter]
      public FamilyProfile_ChildJson   FamilyProfile_Child   {get;set;}

      [Parameter]
      public string                    EntityFamilyName      { get; set; }

      [Parameter]
      public string                    ButtonNeedsText       { get; set; }

      [Parameter]
      public string                    ButtonNeedsNextSeasonText       { get; set; }

      /// <summary>
      /// Defaults to true, as HideNeeds does, so the section stays hidden unless the parent passes
      /// false.
      /// </summary>
      [Parameter]
      public bool                      HideHealthAndFood     {get;set;} = true;

      [Parameter]
      public bool                      HideNeeds             {get;set;} = true;

      [Parameter]
      public bool                      HideUnborn            {get;set;}

      [Parameter]
      public bool                      IsManager             {get;set;}
      
      [Parameter]
      public EventCallback<FamilyProfile_ChildJson> OnSubmit  {get;set;} 

      [Parameter]
      public EventCallback<FamilyProfile_ChildAndSeason> OnButtonSchoolsAndNeedsClick  {get;set;} 

      [Parameter]
      public EventCallback         OnClose               {get;set;} 
   #endregion

   /// <summary>
   /// Holds the latest validation errors and is left unchanged when FamilyProfile_Child is null.
   /// </summary>
   List<string>  ListError;

   private bool  PageLoaded;

   protected override void OnInitialized()
   {
      PageLoaded = true;
   }

   private async Task onSubmit()
   {
      ShowAlertIfError();

      // For non-managers, the callback fires only when validation returned no rows.
      if(IsManager    ||
         !ListError.HasRows())
      {
         await       OnSubmit.InvokeAsync( FamilyProfile_Child);
      }
   }

   private void ShowAlertIfError()
   {
      if(FamilyProfile_Child != null)
      {
         ListError = FamilyProfile_Child.ChildErrorList("", IsManager);
      }
   }

   /// <summary>
   /// Overwrites any name already entered with the family name.
   /// </summary>
   private void Profile_Child_OnClick_ButtonAskParentName(int index)
   {
      FamilyProfile_Child.Name = EntityFamilyName;
   }

}
