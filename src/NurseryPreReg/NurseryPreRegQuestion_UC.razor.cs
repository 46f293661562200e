/*
 * A Blazor form component that edits the bound Value object in place for one pre-registration
 * question. Typing a work town for the respondent or the partner calls WorkTownsFill. It asks the
 * public French address API for up to five municipalities and stores the results in two lists that
 * both inputs share. Choosing an entry from the dropdown maps its label back to a city code. Other
 * helpers toggle preset lines in the needs text and keep a semicolon-separated list of towns.
 */
using AmiLite;
using AmiLite.Enums;
using AmiLite.HtmlOptions;
using AmiCommun;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MaliceLite;
using wPostGet_All;
using wMalice_Components.Binding;
using wMalice_Components.Checkboxs;
using wMalice_Components.ListGroups;
using wMalice_Components.Radios;
using wMalice_Components.Selects;
using wMalice_Components;
using static MaliceLite.NurseryPreRegItem;
using System.Net.Http.Json;
using System.Text.Json;

namespace pelroLin.NurseryPreReg
{
   public partial class NurseryPreRegQuestion_UC : ComponentBase
   {
      [Inject] private HttpClient Http { get; set; }
      [Inject] private NavigationManager Nav { get; set; }

      [Parameter] public NurseryPreRegJson Value { get; set; }
      [Parameter] public NurseryPreRegItem PreRegQuestion { get; set; }
      [Parameter] public NurseryPreRegStructureJson[] StructuresAll { get; set; }
      [Parameter] public bool ConjExistInDB { get; set; }
      [Parameter] public Base_StrInt[] ManagerQuestionsAll { get; set; }
      [Parameter] public ObjetIdPlus[] ChildsAll { get; set; }
      [Parameter] public bool IsManager { get; set; }

      [Parameter] public EventCallback<NurseryPreRegJson> ValueChanged { get; set; }
      [Parameter] public int AssMat_No0_Yes1_OnlyAssMat2 { get; set; }

      [Parameter] public DateTime BeginDateMin { get; set; }
      [Parameter] public int BeginDateMode { get; set; }

      List<string> AddrListStr = new List<string>();
      List<string[]> AddrList = new List<string[]>();
      string WorkTownsQuery; // la dernière saisie : une réponse plus ancienne arrivée après elle est ignorée

      string[] NeedsHolidaysQuestions = { "- Hors vacances scolaires", "- 1 semaine sur 2 lors des vacances scolaires" };
      List<Base_StrInt> UnselectedManagerQuestions;

      protected override void OnInitialized()
      {
         // If this check fails, UnselectedManagerQuestions is never assigned and stays null.
         // Questions are matched to existing ones by Str only.
         if (ManagerQuestionsAll.HasRows())
         {
            // Set des questions managers NON selectionnées
            UnselectedManagerQuestions = ManagerQuestionsAll
               .Where(x => !Value.Manager_SpecList.Any(y => y.Str == x.Str))
               .ToList();
         }
      }
      private async Task RespWorkTown_OnInput(string value)
      {
         // The code field gets the raw typed text for now. It is replaced by a city code only when
         // a dropdown entry is chosen.
         Value.RespWorkTown = value;
         Value.RespWorkTownStr = value;
         await WorkTownsFill(value);
      }

      private async Task ConjWorkTown_OnInput(string value)
      {
         Value.ConjWorkTown = value;
         Value.ConjWorkTownStr = value;
         await WorkTownsFill(value);
      }

      private async Task WorkTownsFill(string value)
      {
         WorkTownsQuery = value;
         // Input with fewer than three non-blank characters clears the suggestions instead of
         // querying. For example, "  ab " trims to 2 characters.
         if (value != "" && value.Trim().Length >= 3)
         {
            HttpResponseMessage r = await Http.GetAsync("https://api-adresse.data.gouv.fr/search/?q=" + Uri.EscapeDataString(value) + "&type=municipality&limit=5");
            // On a failed response the earlier suggestions are kept.
            if (!r.IsSuccessStatusCode) return;
            var json = await r.Content.ReadFromJsonAsync<Gouv_Addr>();
            // A newer keystroke may have changed WorkTownsQuery during the awaits. In that case
            // this older response is dropped.
            if (value != WorkTownsQuery) return;

            // Entries are sorted by descending score. Each is [citycode, "CITY (postcode)"], so a
            // result with city "Lyon" and postcode 69001 is shown as "LYON (69001)".
            AddrList = json.features.OrderByDescending(x => x.properties.score).Select(x => new[] { x.properties.citycode, x.properties.city.ToUpper() + " (" + x.properties.postcode + ")" }).ToList();
            AddrListStr = AddrList.Select(x => x[1]).ToList();
         }
         else
         {
            AddrList = new List<string[]>();
            AddrListStr = new List<string>();
         }
      }

      private async Task RespWorkTown_SelectFromDropdown(string value)
      {
         if (value != "")
         {
            // The match is by display label. If no label matches, FirstOrDefault gives null and
            // RespWorkTown becomes null.
            Value.RespWorkTown = AddrList.Where(x => x[1] == value).Select(x => x[0]).FirstOrDefault();
         }
      }

      private async Task ConjWorkTown_SelectFromDropdown(string value)
      {
         if (value != "")
         {
            Value.ConjWorkTown = AddrList.Where(x => x[1] == value).Select(x => x[0]).FirstOrDefault();
         }
      }

      public ObjetIdPlus localSelectedChild(int childId)
      {
         // Single throws if no child, or more than one, has this id.
         return ChildsAll.Where(x => x.Id == childId).Single();
      }
   

      private async Task ButtonNeedsDetailsAddRemoveText(int index)
      {
         if(Value.NeedsDetails == null)
         {
            Value.NeedsDetails = "";
         }

         // The line is removed first together with its leading CRLF, then as a bare string in case
         // it has no CRLF before it, and the text is then trimmed.
         if (Value.NeedsDetails.Contains(NeedsHolidaysQuestions[index]))
         {
            Value.NeedsDetails = Value.NeedsDetails.Replace("\r\n" + NeedsHolidaysQuestions[index], "");
            Value.NeedsDetails = Value.NeedsDetails.Replace(NeedsHolidaysQuestions[index], "");
            Value.NeedsDetails = Value.NeedsDetails.Trim();
         }
         else
         {
            // The line is always prefixed with CRLF, so adding it to empty text gives "\r\n- Hors
            // vacances scolaires".
            Value.NeedsDetails += "\r\n" + NeedsHolidaysQuestions[index];
         }
      }

      private void AddOrRemoveAssMatTown(bool IsChecked, string town)
      {
         // An empty or null AssMatTown starts an empty list.
         List<string> ListTowns = !string.IsNullOrEmpty(Value.AssMatTown) ? Value.AssMatTown.Split(';').Select(x => x).ToList() : new List<string>();

         if (IsChecked)
         {
            if (!ListTowns.Contains(town))
            {
               // Checking a town that is already listed adds nothing.
               ListTowns.Add(town);
            }
         }
         else
         {
            // List.Remove drops only the first match. For example, unchecking B in "A;B" gives
            // "A".
            ListTowns.Remove(town);
         }

         Value.AssMatTown = string.Join(';', ListTowns);
      }
   }
}
