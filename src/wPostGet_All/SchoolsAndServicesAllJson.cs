namespace wPostGet_All;

/// <summary>
/// Les écoles et les services ouverts aux demandes pendant une saison.
/// </summary>
public class SchoolsAndServicesAllJson
{
   public SchoolGroupJson[] AvailableSchools { get; set; }
   public ProfileServiceJson[] AvailableServices { get; set; }
   public SeasonDatesJson SeasonDates { get; set; }
   /// <summary>Texte HTML invitant à ajouter une demande ; vide : le texte par défaut.</summary>
   public string TextForAdd { get; set; }
   /// <summary>Ouverture des renouvellements.</summary>
   public DateTime AboRenewDate { get; set; }
   /// <summary>Ouverture des inscriptions des adhérents.</summary>
   public DateTime AboRegisterAdhDate { get; set; }
   /// <summary>Ouverture des inscriptions des non-adhérents.</summary>
   public DateTime AboRegisterDate { get; set; }
   public PeriodJson[] Periods { get; set; } = [];
}
