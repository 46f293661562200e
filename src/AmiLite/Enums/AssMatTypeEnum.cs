using System.ComponentModel;

namespace AmiLite.Enums;

/// <summary>
/// Mode d'accueil souhaité chez un(e) assistant(e) maternel(le).
/// </summary>
public enum AssMatTypeEnum
{
   [Description("Indifférent")] Indifferent = 0,
   [Description("Au domicile de l'assistant(e) maternel(le)")] Domicile = 1,
   [Description("En maison d'assistant(e)s maternel(le)s (MAM)")] Mam = 2,
}
