/*
 * Code-behind for a Blazor component that shows one child's entry in a family profile.
 * Initialization loads API parameters from the injected memory service. Each parameter set then
 * derives the Unborn flag from the birth date, fills in missing school and subscription objects,
 * and recomputes which health, food and contacts detail cards are shown. Changes in contacts
 * visibility are passed to the parent through the ShowContacts callback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using AmiCommun;
using wMalice_Code;
using wPostGet_All;

namespace pelroLin.Profile;

[SuppressMessage ("Usage", "BL0007:Component parameters should be auto properties", Justification = "Done")]
public partial class Profile_ChildUc
{
   /// <summary>
   /// Set once in OnInitializedAsync from the memory service and null until that await completes.
   /// </summary>
   private AmiLite.APIJson ApiParameters;

   [Inject] 
   private IwMaliceMemoryService wMemory { get; set; }

   [Parameter]
   public FamilyProfile_ChildJson FamilyProfile_Child { get; set; }

   [Parameter]
   public EventCallback<int> OnAskParentName { get; set; }

   [Parameter]
   public int ChildIndex { get; set; }

   [Parameter]
   public bool Show_BtnDelete { get; set; }

   [Parameter]
   public bool Manager { get; set; }

   [Parameter]
   public bool SessDebug { get; set; }

   [Parameter]
   public bool IsLast { get; set; }

   [Parameter]
   public bool IsNewChild { get; set; } = true;

   [Parameter]
   public bool HideNeeds { get; set; } = true;

   [Parameter]
   public bool HideHealthAndFood { get; set; }

   [Parameter]
   public bool HideUnborn { get; set; }

   private bool showHealthDetails;
   private bool showFoodDetails;
   private bool showContactsDetails;

   [Parameter]
   public string CurrentSeasonText { get; set; }

   [Parameter]
   public string NextSeasonText { get; set; }

   [Parameter]
   public EventCallback<FamilyProfile_ChildJson> OnDelete_Click { get; set; }

   [Parameter]
   public EventCallback<FamilyProfile_ChildAndSeason> OnButtonSchoolsAndNeedsClick { get; set; }

   [Parameter]
   public EventCallback<bool> ShowContacts { get; set; }
   
   private bool readOnly;
   private string dateStringUnborn = "";

   protected override async Task OnInitializedAsync()
   {
      // on va chercher ApiParameters
      ApiParameters = await wMemory.ApiParamsGetAsync ();

      // Génération des EasyShows de cards Health et Food
      Health_Food_Contacts_CardShow();
   }
   /// <summary>
   /// Runs after initialization and again on every parameter update from the parent. A birth year
   /// above 1900 counts as a real date, so the default DateTime (year 1) leaves Unborn untouched,
   /// while a birth date later than now marks the child as unborn.
   /// </summary>
   protected override void OnParametersSet()
   {
      // Si $FamilyProfile_Child.BirthDate défini 
      if (FamilyProfile_Child.BirthDate.Year > 1900)
         FamilyProfile_Child.Unborn = (FamilyProfile_Child.BirthDate > DateTime.Now).ToNonOui ();

      // Au cas où :
      FamilyProfile_Child.AbosAndNeedsList ??= new ProfileAboListJson ();
      FamilyProfile_Child.ProfileSchool ??= new ProfileSchoolJson ();
      FamilyProfile_Child.ProfileSchoolNextSeason ??= new ProfileSchoolJson ();
      FamilyProfile_Child.AbosAndNeedsListNextSeason ??= new ProfileAboListJson ();

      // Génération des EasyShows de cards Health et Food
      Health_Food_Contacts_CardShow();
   }

   private void Health_Food_Contacts_CardShow() 
   {
      showHealthDetails = FamilyProfile_Child.HealthCardNeeded || FamilyProfile_Child.ShouldSerializeHealthCard();
      showFoodDetails = FamilyProfile_Child.FoodCardNeeded || FamilyProfile_Child.ShouldSerializeFoodCard();
      // The field is updated and the parent notified only when the contacts flag changes, so
      // repeated parameter sets with the same value raise no callback.
      if (FamilyProfile_Child.ContactsCardNeeded != showContactsDetails) 
      {
         showContactsDetails = FamilyProfile_Child.ContactsCardNeeded;
         ShowContacts.InvokeAsync (showContactsDetails);
      }
   }

   #region Gestion des Cards
   private bool isShowHealth;
   private bool isShowFood;
   #endregion
}
