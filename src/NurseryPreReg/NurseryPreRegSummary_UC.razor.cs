/*
 * Shows a nursery pre-registration as a Blazor summary and lets one question at a time be edited
 * in a modal. Edit copies the bound Value into Value_Clone, checks the validity, closed and
 * start-date rules, and then either sets SelectedQuestion or fills Modal_Message. Saving validates
 * the clone and, on success, makes it the new Value and raises OnChange. Cancelling throws the
 * clone away. Save depends on Edit having set both Value_Clone and SelectedQuestion first.
 */
using AmiCommun;
using AmiLite;
using AmiLite.Enums;
using MaliceLite;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Net.Http;
using wMalice_Components;
using wMalice_Components.Panels;
using wPostGet_All;

namespace pelroLin.NurseryPreReg
{
   public partial class NurseryPreRegSummary_UC : ComponentBase
   {
      [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
      [Inject] private HttpClient Http { get; set; } = null!;
      [Parameter] public NurseryPreRegJson Value { get; set; } = null!;
      [Parameter] public bool IsManager { get; set; }
      [Parameter] public NurseryPreRegItem[] PreRegQuestions { get; set; } = null!;
      [Parameter] public EventCallback<NurseryPreRegJson> OnChange { get; set; }
      [Parameter] public EventCallback<NurseryPreRegJson> ValueChanged { get; set; }
      [Parameter] public EventCallback<int> OnInfoPoints_Clicked { get; set; }
      [Parameter] public NurseryPreRegStructureJson[] StructuresAll { get; set; } = null!;
      [Parameter] public Base_StrInt[] ManagerQuestionsAll { get; set; } = null!;
      [Parameter] public ObjetIdPlus[] ChildsAll { get; set; } = null!;
      [Parameter] public bool ConjExistInDB { get; set; }
      [Parameter] public DateTime BeginDateMin { get; set; }
      [Parameter] public int BeginDateMode { get; set; }
      [Parameter] public bool New { get; set; }

      NurseryPreRegItem? SelectedQuestion { get; set; }

      string Modal_Message = "";
      NurseryPreRegJson? Value_Clone = null;

      bool MobileSize;
      int Changes = 0;
      int AssMat_No0_Yes1_OnlyAssMat2;

      protected override async Task OnInitializedAsync()
      {
         int[] dimensions = await JsRuntime.InvokeAsync<int[]>("getScreenDimensions");
         // Only widths from 1 to 499 count as mobile; a first dimension of 0 or less is treated as
         // a large screen.
         MobileSize = dimensions[0] > 0 && dimensions[0] < 500;
      }

      void Edit(NurseryPreRegItem.NurseryPreRegItem_Key value)
      {
         StateHasChanged(); // les lignes appellent Edit par un délégué onclick dont la cible n'est pas ce composant : il ne se redessinerait pas
         Value_Clone = Value.Clone();
         // The result is 0 when no selected structure is an Assmat one, 2 when the single selected
         // structure is Assmat, and 1 otherwise. For example, two structures with one Assmat among
         // them gives 1.
         AssMat_No0_Yes1_OnlyAssMat2 = StructuresAll.Where(x => x.Assmat == NonOui.Oui && Value_Clone.SelectedStructures.Contains(x.Id)).Any() ? ( Value_Clone.SelectedStructures.Count == 1 ? 2 : 1) : 0;

         // An invalid request stops here: a message is shown and no question is selected.
         if(Value.Valid == false) { Modal_Message = "Vous ne pouvez plus modifier cette demande, car elle n'est plus valide."; return; }

         // A closed request does nothing at all, not even a message.
         if(!Value.Closed)
         {
            // Editing is allowed if any of these holds: a new request, the wished-date question
            // itself (so the date can still be changed), a manager, BeginDateMode 0, a begin date
            // not before the minimum, or Assmat-only with a future begin date.
            if(New || value == NurseryPreRegItem.NurseryPreRegItem_Key._1_1_Childs_WishedDate ||
               IsManager || BeginDateMode == 0 || Value.BeginDate >= BeginDateMin || (AssMat_No0_Yes1_OnlyAssMat2 == 2 && Value.BeginDate >= DateTime.Now))
            {
               // Single throws if the key matches no question or more than one.
               SelectedQuestion = PreRegQuestions.Where(x => x.ItemKey == value).Single();
               return;
            }
            else
            {
               Modal_Message = "Vous ne pouvez plus modifier cette demande, ou alors vous devez changer la date de début souhaitée.";
            }
         }
      }

      async Task InfoPoints_OnClick() => await OnInfoPoints_Clicked.InvokeAsync(Value.Id);

      async Task ButtonModalQuestionSave()
      {
         // Dependent answers are blanked before validation, so UpdateFillError sees the cleaned
         // values.
         if(Value_Clone!.RespWork == NonOui.Non) { Value_Clone.RespWorkTown = ""; Value_Clone.RespWorkTownStr = ""; }
         if(Value_Clone.ConjWork == NonOui.Non || Value_Clone.Conj == NonOui.Non) { Value_Clone.ConjWorkTown = ""; Value_Clone.ConjWorkTownStr = ""; }
         if(Value_Clone.Conj == NonOui.Non) { Value_Clone.ConjWork = NonOui.Non; }

         Modal_Message = await Value_Clone.UpdateFillError(SelectedQuestion!, BeginDateMode, BeginDateMin, IsManager, New, ConjExistInDB, StructuresAll);
         // On error the clone is kept, so the modal keeps the user's edits next to the message.
         if(Modal_Message == "")
         {
            // The parent learns of the new Value only through OnChange below.
            Value = Value_Clone; Value_Clone = null;
            SelectedQuestion = null;
            await OnChange.InvokeAsync(Value);
            Changes++;
         }
      }

      public void ButtonModalQuestionCancel()
      {
         Value_Clone = null;
         SelectedQuestion = null;
      }

      /// <summary>
      /// Single throws when the id matches no child or more than one.
      /// </summary>
      public ObjetIdPlus localSelectedChild(int childId) => ChildsAll.Where(x => x.Id == childId).Single();
   }
}
