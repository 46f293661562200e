/*
 * Renders the holiday planning grid and its card on hand-built days. The tests check where each
 * activity lands, which class each booking state gives, and which clicks reach OnActivityClick or
 * OnClick. Activity builds one activity whose Span byte sets its slots; Days turns each array into
 * one day with a single row, a day apart.
 */
using AmiLite.Enums;
using Bunit;
using pelroLin.Holiday;
using wPostGet_All;
using Xunit;
using static wPostGet_All.BookingHolidayJson;

namespace wMalice.Tests;

public class HolidayPlanningTests : MaliceTestContext
{
   private static BookingHolidayActivityJson Activity(int id, byte span, Booking_State status = Booking_State.NotReserved, bool late = false, NonOui foodNo = NonOui.Non) =>
      new() { ActivityId = id, Span = new DaySpan { ByteValue = span }, Status = status, Late = late, FoodNo_Enabled = foodNo, Txt = "Activité " + id };

   private static BookingHolidayDayListJson Days(params BookingHolidayActivityJson[][] rows) => new()
   {
      DaysList = rows.Select((row, i) => new BookingHolidayDayJson
      {
         DDay = new DateTime(2025, 7, 7).AddDays(i),
         RowsList = [new BookingHolidayRowJson { ActivitiesList = row.ToList() }]
      }).ToList()
   };

   /// <summary>
   /// Clicks are recorded only when a list is given; the 7 in ids such as #hact_1_7 matches this
   /// AboId.
   /// </summary>
   private IRenderedComponent<HolidayPlanning_Uc> RenderPlanning(BookingHolidayDayListJson days, List<BookingHolidayActivityJson> clicked = null) =>
      Render<HolidayPlanning_Uc>(p => p
         .Add(c => c.HolidayDayList, days)
         .Add(c => c.AboId, 7)
         .Add(c => c.IsManager, false)
         .Add(c => c.OnActivityClick, a => clicked?.Add(a)));

   [Fact]
   public void FamilyBooks_PlainActivity_AndLunchActivityThroughTheRepasModal()
   {
      var clicked = new List<BookingHolidayActivityJson>();
      // Day one holds spans 1, 8 and 16; day two holds activity 3, span 11 including the meal,
      // with FoodNo_Enabled on.
      var cut = RenderPlanning(Days([Activity(1, 1), Activity(2, 8), Activity(4, 16)], [Activity(3, 11, foodNo: NonOui.Oui)]), clicked);

      Assert.Equal(new[] { "", "Matin", "Midi", "Apres-midi", "Soir" }, cut.FindAll(".planning > .holiday-row-header").Select(h => h.TextContent));
      // Span 16 falls in the fifth column, under Soir.
      Assert.Contains("grid-column:5/6", cut.Find(".align-self-center").GetAttribute("style"));

      cut.Find("#hact_1_7 button").Click();
      Assert.Equal(1, Assert.Single(clicked).ActivityId);
      Assert.Empty(cut.FindAll(".modal"));

      // A meal activity with FoodNo_Enabled opens the Repas modal instead of reaching
      // OnActivityClick; only Ok passes it on, with FoodNo set by the second radio.
      cut.Find("#hact_3_7 button").Click();
      Assert.Single(clicked);
      Assert.Equal("Repas", cut.Find(".modal-title").TextContent);
      cut.FindAll(".modal input[type=radio]")[1].Change(true);
      cut.FindAll(".modal button").First(b => b.TextContent.Contains("Ok")).Click();

      Assert.Equal(3, clicked[1].ActivityId);
      Assert.True(clicked[1].FoodNo);
      Assert.Empty(cut.FindAll(".modal"));
      Assert.NotNull(cut.Find("#hact_3_7 img[title=\"J'apporte mon repas\"]"));
   }

   /// <summary>
   /// Span bits are slots: 1 morning, 2 meal and 8 afternoon, in columns 2, 3 and 4. 11 is 1 + 2 +
   /// 8 and covers 2/5; 6 is 2 + 4 and stays in the meal column, so bit 4 adds no column.
   /// </summary>
   [Theory]
   [InlineData(1, "grid-column: 2/3")]    // matin
   [InlineData(2, "grid-column: 3/4")]    // repas
   [InlineData(8, "grid-column: 4/5")]    // après-midi
   [InlineData(11, "grid-column: 2/5")]   // matin + repas + après-midi
   [InlineData(6, "grid-column: 3/4")]    // repas + temps calme
   public void Activity_LandsInTheColumnsOfItsSlots(byte span, string column)
   {
      var cut = RenderPlanning(Days([Activity(1, span)]));

      // The semicolon makes the column value match in full.
      Assert.StartsWith(column + ";", cut.Find("#hact_1_7").GetAttribute("style"));
   }

   /// <summary>
   /// Late turns a not-reserved activity into the closed class in the grid; the card is checked
   /// only for activities that are not late.
   /// </summary>
   [Theory]
   [InlineData(Booking_State.NotReserved, false, "holidaystatus_normal")]
   [InlineData(Booking_State.NotReserved, true, "holidaystatus_closed")]
   [InlineData(Booking_State.Reserving, false, "holidaystatus_reservpending")]
   [InlineData(Booking_State.Reserved, true, "holidaystatus_reserved")]
   [InlineData(Booking_State.NotPresent, false, "holidaystatus_ano")]
   [InlineData(Booking_State.Cancelling, false, "holidaystatus_cancelpending")]
   [InlineData(Booking_State.Modifiable, false, "holidaystatus_normal")]
   public void Status_GivesItsClass_InTheGridAndTheCard(Booking_State status, bool late, string css)
   {
      var grid = RenderPlanning(Days([Activity(1, 1, status, late)]));
      var card = Render<HolidayPlanningCard_Uc>(p => p.Add(c => c.HolidayActivityJsonModel, Activity(1, 1, status, late)));

      Assert.Contains(css, grid.Find("#hact_1_7 .holiday-activity").ClassList);
      if (!late) Assert.Contains(css, card.Find(".holiday-activity").ClassList);
   }

   [Fact]
   public void Card_ShowsItsSlotsOrHtml_AndClickRaisesOnClick()
   {
      var activity = Activity(5, 11);
      activity.Txt = null;
      int clickedId = 0;
      var cut = Render<HolidayPlanningCard_Uc>(p => p.Add(c => c.HolidayActivityJsonModel, activity).Add(c => c.OnClick, id => clickedId = id));
      // With no Txt, the card names the slots of span 11.
      Assert.Equal("Matin+Repas+Après-midi", cut.Find("p").TextContent);

      // Once Html is set, the card renders it as markup, and a click raises OnClick with the
      // activity id.
      activity.Html = "<b>Piscine</b>";
      cut.Render(p => p.Add(c => c.HolidayActivityJsonModel, activity));
      cut.Find(".holiday-activity").Click();

      Assert.Equal(5, clickedId);
      Assert.Equal("Piscine", cut.Find("b").TextContent);
   }
}
