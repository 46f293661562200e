/*
 * Only NonRenseignee has an explicit value; the rest count on from it (Celibataire 1 up to Veuf
 * 7), so inserting a member renumbers all that follow.
 */
using System.ComponentModel;

namespace AmiLite.Enums;

/// <summary>
/// Situation familiale du foyer.
/// </summary>
public enum Situation
{
   [Description("(Sélectionner...)")] NonRenseignee = 0,
   [Description("Célibataire")] Celibataire,
   [Description("Marié(e)")] Marie,
   [Description("Pacsé(e)")] Pacse,
   [Description("Vie maritale")] VieMaritale,
   [Description("Séparé(e)")] Separe,
   [Description("Divorcé(e)")] Divorce,
   [Description("Veuf(ve)")] Veuf,
}
