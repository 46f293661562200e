/*
 * Childcare modes labelled through GetDescription; each name carries its numeric value in its
 * prefix, so name and number must change together.
 */
using System.ComponentModel;

namespace AmiLite.Enums;

/// <summary>
/// Mode de garde actuel de l'enfant.
/// </summary>
public enum ReceptionMode
{
   [Description("Aucun")] int0_Nothing = 0,
   [Description("Parents ou famille")] int1_Family = 1,
   [Description("Assistant(e) maternel(le)")] int2_AssMat = 2,
   [Description("Crèche")] int3_Nursery = 3,
   [Description("Garde à domicile")] int4_Home = 4,
   [Description("Autre")] int5_Other = 5,
}
