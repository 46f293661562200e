using System.ComponentModel;

namespace wPostGet_All;

/// <summary>
/// Les énumérations des réservations des vacances.
/// </summary>
public static class BookingHolidayJson
{
   /// <summary>L'état de la réservation d'une activité.</summary>
   public enum Booking_State
   {
      NotReserved = 0,
      Reserving = 1,
      Reserved = 2,
      Modifiable = 3,
      Modifying = 4,
      Present = 5,
      NotPresent = 6,
      Full = 7,
      Cancelling = 8,
      Closed = 9,
   }

   /// <summary>Les tranches de la journée (bit n-1 de DaySpan.ByteValue).</summary>
   public enum Slot_Desc
   {
      /// <summary>
      /// Values start at 1, so slot n is bit n-1: Matin is bit 0 and Nuit is bit 6. Renumbering
      /// shifts every bit.
      /// </summary>
      [Description("Matin")] Matin = 1,
      [Description("Repas")] Repas = 2,
      [Description("Temps calme")] TempsCalme = 3,
      [Description("Après-midi")] ApresMidi = 4,
      [Description("Soir")] Soir = 5,
      [Description("Repas du soir")] RepasSoir = 6,
      [Description("Nuit")] Nuit = 7,
   }

   /// <summary>Les colonnes de la grille de réservation.</summary>
   public enum DaySlotsEnum
   {
      Matin,
      Midi,
      AutreApresMidi,
   }
}
