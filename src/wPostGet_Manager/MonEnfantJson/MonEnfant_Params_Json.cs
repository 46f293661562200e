using AmiCommun;

namespace wPostGet_Manager.MonEnfantJson;

/// <summary>
/// Paramètres monenfant.fr d'un site : compte, structure associée, mode et valeurs matin / après-midi par jour (lundi d'abord, séparées par ";").
/// </summary>
public class MonEnfant_Params_Json
{
   public string Login { get; set; }
   public string StructId { get; set; }
   public MonEnfant_Mode MonEnfantMode { get; set; }
   public string MonEnfantAMValues { get; set; }
   public string MonEnfantPMValues { get; set; }

   public int[] MonEnfantAMValues_() => Values_(MonEnfantAMValues);
   public int[] MonEnfantPMValues_() => Values_(MonEnfantPMValues);

   /// <summary>Les 7 valeurs du lundi au dimanche (0 pour une valeur absente).</summary>
   private static int[] Values_(string values)
   {
      var tab = new int[7];
      var parts = (values ?? "").Split(';');
      for (int i = 0; i < 7 && i < parts.Length; i++)
      {
         int.TryParse(parts[i], out tab[i]);
      }
      return tab;
   }

   public override string ToString() => $"Compte {Login} - structure {StructId} - {MonEnfantMode.GetDescription()}";
}
