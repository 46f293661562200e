using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Les pictogrammes d'une activité des vacances.
/// </summary>
public class BookingHolidayIconsJson
{
   public NonOui BusTrip { get; set; }
   public NonOui Picnic { get; set; }
   public NonOui AdditionalFee { get; set; }
   public NonOui SwimSuit { get; set; }

   /// <summary>Vrai si l'activité n'a aucun pictogramme.</summary>
   public bool IsEmpty() => BusTrip != NonOui.Oui && Picnic != NonOui.Oui && AdditionalFee != NonOui.Oui && SwimSuit != NonOui.Oui;
}
