/*
 * Socio-professional categories labelled through GetDescription; None carries an empty
 * description, so GetDescription returns an empty string for it rather than the name "None".
 */
using System.ComponentModel;

namespace AmiLite.Enums;

/// <summary>
/// Catégorie socio-professionnelle (groupes de l'INSEE).
/// </summary>
public enum CatSocPro
{
   [Description("")] None = 0,
   [Description("Agriculteur exploitant")] Agriculteur = 1,
   [Description("Artisan, commerçant, chef d'entreprise")] Artisan = 2,
   [Description("Cadre, profession intellectuelle supérieure")] Cadre = 3,
   [Description("Profession intermédiaire")] Intermediaire = 4,
   [Description("Employé")] Employe = 5,
   [Description("Ouvrier")] Ouvrier = 6,
   [Description("Retraité")] Retraite = 7,
   [Description("Sans activité professionnelle")] SansActivite = 8,
}
