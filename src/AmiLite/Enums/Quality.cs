using System.ComponentModel;

namespace AmiLite.Enums;

/// <summary>
/// Qualité d'un responsable vis-à-vis des enfants.
/// </summary>
public enum Quality
{
   [Description("")] None = 0,
   [Description("Père")] Pere = 1,
   [Description("Mère")] Mere = 2,
   [Description("Tuteur / tutrice")] Tuteur = 3,
   [Description("Autre")] Autre = 4,
}
