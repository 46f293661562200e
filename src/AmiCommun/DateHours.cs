namespace AmiCommun;

public static class DateHours
{
   /// <summary>Les jours de la semaine, du lundi (0) au dimanche (6).</summary>
   public static readonly string[] JourStr = { "Lundi", "Mardi", "Mercredi", "Jeudi", "Vendredi", "Samedi", "Dimanche" };
}
