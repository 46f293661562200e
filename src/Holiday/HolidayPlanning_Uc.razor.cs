/*
 * Code-behind for a Blazor holiday booking planning grid: parameters supply the day list and
 * callbacks, and the component turns clicks on days and activities into events for the parent. An
 * activity click goes through ActivityClick, which may first open a meal modal; that modal's OK
 * button calls ActivityClick again with the chosen meal value. ActivityCopy stores an activity,
 * and the next paste sends it with a day key and then clears it. Private flags control the modals,
 * while StatusClass and PositionActivityGet supply CSS for each activity.
 */
using AmiCommun;
using AmiLite;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using wMalice_Components;
using wPostGet_All;
using AmiLite.Enums;
using static wPostGet_All.BookingHolidayJson;
using static wPostGet_All.ConversionExtClone;

namespace pelroLin.Holiday;
public partial class HolidayPlanning_Uc : ComponentBase
{
   [Inject] private IJSRuntime JSRuntime { get; set; }

   [Parameter] public bool IsManager { get; set; } = false;
   [Parameter] public bool MobileSize { get; set; } = false;
   [Parameter] public int AboId { get; set; } = 0;
   [Parameter] public BookingHolidayDayListJson HolidayDayList { get; set; }
   [Parameter] public EventCallback<HolidayDayEventArgs> OnDayMenuClick { get; set; }
   [Parameter] public EventCallback<int> OnActivityEditClick { get; set; }
   [Parameter] public EventCallback<BookingHolidayActivityJson> OnActivityClick { get; set; }
   [Parameter] public EventCallback<ObjetId> OnActivityPaste { get; set; }
   [Parameter] public DateTime SelectedDay { get; set; } = default;
   [Parameter] public EventCallback<int> OnActivityDeleteClick { get; set; }

   BookingHolidayActivityJson selectedActivity = null;
   BookingHolidayActivityJson selectedActivityForCopyPaste = null;
   BookingHolidayRowJson selectedRow = null;
   DaySlotsEnum[] DaySlotsEnumTab = { DaySlotsEnum.Matin, DaySlotsEnum.Midi, DaySlotsEnum.AutreApresMidi };
   public class HolidayDayEventArgs
   {
      public DateTime DDay { get; set; }
      public Day_Option DayOption { get; set; } = Day_Option.None;
   }
   public enum Day_Option
   {
      None = 0,
      DayActivities = 1,
      DayColors = 2,
      DayImages = 3,
      DayIcons = 4,
      DayFutureOption = 5,
   }
   int offset = 2;  //Le 1 supplémentaire de la première col
   bool ShowModalSoon = false;
   bool ShowModalFoodNo = false;
   bool ShowModalActivity = false;
   int TempFoodNo;
   bool PageLoaded = false;
   protected override void OnInitialized()
   {
      PageLoaded = true;
   }
   protected override async Task OnAfterRenderAsync(bool firstRender)
   {
      // Scrolls to the selected fragment only on the first render, only when a day is selected,
      // and only for non-managers.
      if (firstRender && SelectedDay != default && !IsManager)
         await JSRuntime.InvokeVoidAsync("scrollToFragment", "sel_hbookuc");
   }
   void DayMenuClick(DateTime dDay, Day_Option option)
   {
      // The future option opens the "soon" modal instead of raising the parent event.
      if (option == Day_Option.DayFutureOption)
      {
         ShowModalSoon = true;
         return;
      }
      OnDayMenuClick.InvokeAsync(new HolidayDayEventArgs { DDay = dDay, DayOption = option });
   }
   async Task ActivityClick(BookingHolidayActivityJson activity, bool showDetails, int foodNo = -1)
   {
      // Detail views always pass. A booking click passes only for non-managers, on activities that
      // are not late and are in one of five open states; any other click does nothing.
      if (showDetails || (!IsManager && !activity.Late && (activity.Status == Booking_State.NotReserved || activity.Status == Booking_State.Reserving || activity.Status == Booking_State.Reserved || activity.Status == Booking_State.Modifiable || activity.Status == Booking_State.Modifying)))
      {
         selectedActivity = activity;
         activity.localShowDetails = showDetails;

         // A foodNo of -1 means no meal choice has been made yet. For a NotReserved noon activity
         // with the meal option enabled, this opens the modal preset from activity.FoodNo (true
         // becomes 1) and holds back the parent event until OK is clicked.
         if (!showDetails && activity.Status == Booking_State.NotReserved && activity.FoodNo_Enabled == NonOui.Oui && activity.Span.Noon && foodNo == -1)  //Possibilité d'afficher la modale du repas? 
         {
            TempFoodNo = activity.FoodNo ? 1 : 0;
            ShowModalFoodNo = true;
            return;
         }
         else
         {
            if (foodNo == -1)
               await OnActivityClick.InvokeAsync(selectedActivity);
            else
            {
               // 1 maps to true and 0 maps to false.
               selectedActivity.FoodNo = foodNo == 1;
               await OnActivityClick.InvokeAsync(selectedActivity);
            }
         }
         // The cart animation runs only for bookings, not for detail views, and targets the
         // activity's element id for this AboId.
         if (!showDetails)
            await JSRuntime.InvokeVoidAsync("animateGoToCart", activity.jsId(AboId));
      }
   }

   string StatusClass(BookingHolidayActivityJson activity)
   {
      // Mutates the activity, so a late NotReserved activity stays Closed for every later check,
      // including the filter in ActivityClick.
      if (activity.Late && activity.Status == Booking_State.NotReserved)
         activity.Status = Booking_State.Closed;

      return activity.Status switch
      {
         Booking_State.Reserving => "holidaystatus_reservpending",
         Booking_State.Reserved => "holidaystatus_reserved",
         Booking_State.Present => "holidaystatus_present",
         Booking_State.NotPresent => "holidaystatus_ano",
         Booking_State.Full => "holidaystatus_full",
         Booking_State.Cancelling => "holidaystatus_cancelpending",
         Booking_State.Closed => "holidaystatus_closed",
         _ => "holidaystatus_normal",
      };
   }

   string PositionActivityGet(DaySpan span)
   {
      int begin = -1;
      int end = -1;
      // Finds the first and last set index among the seven slot flags. Indexes above 1 then shift
      // down by one, so indexes 1 and 2 share a column. Example: flags at 2 and 4 give begin 1 and
      // end 3, which produces "grid-column: 3/6". With no flags set, the result is "1/2".
      for (int index = 0; index <= 6; index++)
         if (span.BoolValue[index])
         {
            if (begin == -1)
               begin = index;

            end = index;
         }

      if (begin > 1)
         begin--;
      if (end > 1)
         end--;
      return $"grid-column: {begin + offset}/{(end > 0 ? end + offset + 1 : begin + offset + 1)}";
   }
   async Task ActivityEditClick(int activityId) => await OnActivityEditClick.InvokeAsync(activityId);

   async Task ActivityDeleteClick(int activityId) => await OnActivityDeleteClick.InvokeAsync(activityId);

   void OpenModalEveningActivity(BookingHolidayRowJson row)
   {
      selectedRow = row;
      ShowModalActivity = true;
   }

   void ActivityCopy(BookingHolidayActivityJson activity)
   {
      selectedActivityForCopyPaste = activity;
   }

   async Task ActivityPaste(BookingHolidayDayJson bookingDay)
   {
      // Uses the day formatted as ddMMyyyy with the copied activity id, so it depends on an
      // earlier ActivityCopy. Clearing the copy afterwards means each copy is pasted once.
      await OnActivityPaste.InvokeAsync(new ObjetId(bookingDay.DDay.ToString("ddMMyyyy"), selectedActivityForCopyPaste.ActivityId));
      selectedActivityForCopyPaste = null;
   }

   async Task RadioFoodNo_Change(int foodNo)
   {
      TempFoodNo = foodNo;
   }
   async Task ModalFoodNoButtonOk_Click()
   {
      ShowModalFoodNo = false;
      // TempFoodNo is 0 or 1 here, so ActivityClick skips the meal branch and sends the activity
      // with FoodNo set.
      await ActivityClick(selectedActivity, false, TempFoodNo);
   }
   async Task ModalFoodNo_Close()
   {
      ShowModalFoodNo = false;
      // Closing resets the choice to -1 and never notifies the parent.
      TempFoodNo = -1;
   }
}
