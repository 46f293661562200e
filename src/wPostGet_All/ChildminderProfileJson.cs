using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Le profil d'un(e) assistant(e) maternel(le) : identité, coordonnées, agrément et accueils acceptés.
/// </summary>
public class ChildminderProfileJson
{
   public string Name { get; set; }
   public string Firstname { get; set; }
   public Gender Gender { get; set; }
   public DateTime BirthDate { get; set; }
   public string Address1 { get; set; }
   public string Address2 { get; set; }
   public string CP_ { get; set; }
   public string Town { get; set; }
   public string PhoneStr { get; set; }
   public string Phone2Str { get; set; }
   public string Mail { get; set; }
   public NonOui SMS { get; set; }
   /// <summary>Agrément : Non en cours, Oui obtenu.</summary>
   public NonOui AgreementOk { get; set; }
   /// <summary>Numéro d'agrément.</summary>
   public string AgreementNb { get; set; }
   /// <summary>Nombre d'enfants de l'agrément.</summary>
   public int Agreement { get; set; }
   /// <summary>Lieu d'exercice : Non à la maison, Oui chez les parents.</summary>
   public NonOui WorkPlace0Home1Parent { get; set; }
   public NonOui Perisco { get; set; }
   public NonOui AtypicalHours { get; set; }
   public NonOui Emergency { get; set; }
   public NonOui Handicap { get; set; }
   public NonOui PartialTime { get; set; }
}
