namespace AmiLite.Enums;

/// <summary>
/// Rôle d'un parent dans le dossier de la famille.
/// </summary>
public enum ForWho
{
   Responsable = 0,
   Conjoint = 1,
   Defunt = 2,
}
