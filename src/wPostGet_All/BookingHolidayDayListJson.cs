namespace wPostGet_All;

/// <summary>
/// Les journées des vacances affichées dans la grille de réservation.
/// </summary>
public class BookingHolidayDayListJson
{
   public List<BookingHolidayDayJson> DaysList { get; set; } = new();
}
