using System.Text.Json.Serialization;

namespace wPostGet_All;

/// <summary>
/// Une journée des vacances et ses lignes d'activités.
/// </summary>
public class BookingHolidayDayJson
{
   public DateTime DDay { get; set; }
   public List<BookingHolidayRowJson> RowsList { get; set; } = new();
   /// <summary>La date n'est pas affichée dans la première colonne.</summary>
   public bool HideDDay { get; set; }

   [JsonIgnore] public BookingHolidayDayListJson Parent { get; set; }
}
