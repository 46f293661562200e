using AmiLite.Enums;

namespace wPostGet_All;

/// <summary>
/// Une structure proposée à la préinscription : une crèche, ou une assistante maternelle (Assmat = Oui) avec sa commune.
/// </summary>
public class NurseryPreRegStructureJson
{
   public int Id { get; set; }
   public string Name { get; set; }
   public string StructureTown { get; set; }
   public NonOui Assmat { get; set; }
}
