using AmiCommun;
using static wPostGet_All.BookingHolidayJson;

namespace wPostGet_All;

/// <summary>
/// Les tranches de la journée couvertes par une activité : un bit par tranche (Slot_Desc), les soirées à partir de 16.
/// </summary>
public class DaySpan
{
   public byte ByteValue { get; set; }

   /// <summary>Les 7 tranches, vrai pour celles couvertes.</summary>
   public bool[] BoolValue => Enumerable.Range(0, 7).Select(i => (ByteValue & (1 << i)) != 0).ToArray();

   /// <summary>Vrai si l'activité couvre le repas de midi.</summary>
   public bool Noon => BoolValue[1];

   /// <summary>Le libellé de la période ("Soir + Repas du soir").</summary>
   public string PrintValue() =>
      string.Join(" + ", Enumerable.Range(0, 7).Where(i => BoolValue[i]).Select(i => ((Slot_Desc)(i + 1)).GetDescription()));
}
