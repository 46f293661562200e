namespace wPostGet_All;

/// <summary>
/// Conversions des objets des réservations.
/// </summary>
public static class ConversionExtClone
{
   /// <summary>L'identifiant DOM de l'activité pour un abonné (unique dans la page).</summary>
   public static string jsId(this BookingHolidayActivityJson activity, int aboId) => $"hact_{activity.ActivityId}_{aboId}";
}
