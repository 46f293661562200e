using System.Text.Json.Serialization;
using AmiLite.Enums;
using static wPostGet_All.BookingHolidayJson;

namespace wPostGet_All;

/// <summary>
/// Une activité réservable d'une journée des vacances.
/// </summary>
public class BookingHolidayActivityJson
{
   public int ActivityId { get; set; }
   public Booking_State Status { get; set; }
   /// <summary>La date limite de réservation est passée.</summary>
   public bool Late { get; set; }
   /// <summary>La famille peut apporter le repas.</summary>
   public NonOui FoodNo_Enabled { get; set; }
   /// <summary>L'enfant apporte son repas.</summary>
   public bool FoodNo { get; set; }
   public string Html { get; set; }
   public string Txt { get; set; }
   public DaySpan Span { get; set; }
   public BookingHolidayIconsJson Icons { get; set; } = new();

   [JsonIgnore] public bool localShowDetails { get; set; }
   [JsonIgnore] public BookingHolidayRowJson Parent { get; set; }
}
