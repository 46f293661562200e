using System.Text.Json.Serialization;

namespace wPostGet_All;

/// <summary>
/// Une ligne d'activités d'une journée des vacances.
/// </summary>
public class BookingHolidayRowJson
{
   public List<BookingHolidayActivityJson> ActivitiesList { get; set; } = new();

   [JsonIgnore] public BookingHolidayDayJson Parent { get; set; }
}
