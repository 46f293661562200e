namespace wPostGet_All;

/// <summary>
/// La saison d'inscription : en cours, suivante ou précédente.
/// </summary>
public enum CurrentNextPrevSeason
{
   Current,
   Next,
   Prev,
}
