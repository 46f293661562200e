/*
 * Holds one day's morning and afternoon availability, as published on monenfant.fr, and formats
 * its dates in French for display.
 */
using System.Globalization;

namespace wPostGet_Manager.MonEnfantJson;

/// <summary>
/// Les places disponibles d'un jour publiées sur monenfant.fr.
/// </summary>
public class DisponibiliteDto
{
   public DateTime date { get; set; }
   public DisponibilitePlacesDto matin { get; set; }
   public DisponibilitePlacesDto apresMidi { get; set; }
   public DateTime dateModification { get; set; }

   private static readonly CultureInfo Fr = new("fr-FR");

   /// <summary>
   /// "ddd" puts the abbreviated French weekday name before the day, month and year.
   /// </summary>
   public string DateStr() => date.ToString("ddd dd/MM/yyyy", Fr);

   public string DateModifStr() => dateModification.ToString("dd/MM/yyyy HH:mm", Fr);
}
