/*
 * Document types labelled through GetDescription; the numeric value alone tells whether a type
 * concerns a child or the family.
 */
using System.ComponentModel;

namespace AmiLite.Enums;

/// <summary>
/// Types de document déposés par les familles : en dessous de 100 le document concerne un enfant, à partir de 100 la famille.
/// </summary>
public enum FilesType
{
   /// <summary>
   /// Aucun is 0, the default of an unset field, so a FilesType that was never assigned reads as no
   /// document.
   /// </summary>
   [Description("Aucun")] Aucun = 0,

   #region Enfant
   /// <summary>
   /// Child numbers skip 2 and 8 to 10; a new child type must stay below 100, or a value &lt; 100
   /// test would class it as family.
   /// </summary>
   [Description("Carnet de vaccination")] CarnetVaccination = 1,
   [Description("Certificat médical")] CertificatMedical = 3,
   [Description("Fiche d'inscription signée")] FicheInscription = 4,
   [Description("Fiche sanitaire signée")] FicheSanitaire = 5,
   [Description("Ordonnance")] Ordonnance = 6,
   [Description("Dossier de préinscription crèche")] DossierPreInscriptionCreche = 7,
   [Description("Projet d'accueil individualisé (PAI)")] Pai = 11,
   [Description("Autorisations et décharges")] JointAutoDecharge = 12,
   [Description("Autre document enfant")] AutreEnfant = 99,
   #endregion

   #region Famille
   /// <summary>
   /// Family numbers jump from 104 to 143 and skip 150; a new family type needs an unused number of
   /// 100 or more.
   /// </summary>
   [Description("Justificatif de domicile")] JustificatifDomicile = 101,
   [Description("Attestation CAF")] AttestationCaf = 102,
   [Description("Avis d'imposition")] AvisImposition = 103,
   [Description("Attestation d'assurance responsabilité civile")] AttestationAssurance = 104,
   [Description("Livret de famille")] LivretFamille = 143,
   [Description("Bulletins de salaire")] BulletinSalaire = 144,
   [Description("Attestation employeur")] AttestationEmployeur = 145,
   [Description("Attestation France Travail")] AttestationFranceTravail = 146,
   [Description("Pièce d'identité")] PieceIdentite = 147,
   [Description("RIB")] Rib = 148,
   [Description("Mandat de prélèvement SEPA")] MandatSepa = 149,
   [Description("Jugement de garde")] JugementGarde = 151,
   [Description("Autre document famille")] AutreFamille = 152,
   #endregion
}
