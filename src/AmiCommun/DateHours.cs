namespace AmiCommun;

public static class DateHours
{
   /// <summary>Les jours de la semaine, du lundi (0) au dimanche (6).</summary>
   public static readonly string[] JourStr = { "Lundi", "Mardi", "Mercredi", "Jeudi", "Vendredi", "Samedi", "Dimanche" };

   /// <summary>Un identifiant unique court (22 caractères, utilisables dans une adresse).</summary>
   public static string CreateShortGuid() => Convert.ToBase64String(Guid.NewGuid().ToByteArray())[..22].Replace('/', '_').Replace('+', '-');
}
