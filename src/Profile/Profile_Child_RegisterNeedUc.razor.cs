/*
 * A Blazor component that walks a child's registration through two wizard phases. First the user
 * picks a school by descending a tree of school groups. Then the user picks a service by
 * descending parent/child services and, where needed, a period or a morning/evening slot.
 * Parameters are deep-copied into the View on every parameter set, and choices reach the parent
 * through the event callbacks. The SchoolGroups_Show and RegisterArray_Show fields hold the level
 * currently listed, while the two selected-id lists act as breadcrumbs that the Back methods pop
 * to rebuild the previous level.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using AmiCommun;
using AmiLite;
using AmiLite.Enums;

using wPostGet_All;
using wMalice_Components;

namespace pelroLin.Profile
{
    public partial class Profile_Child_RegisterNeedUc : ComponentBase
    {
        #region Declaration

        /// <summary>
        /// Holds the wizard state read by the markup; navigation edits the two clones rather than
        /// the parameter objects.
        /// </summary>
        public class View
        {
            public ProfileSchoolJson           SchoolClone;        // SchoolClone = School.Clone
            public ProfileAboListJson          AbosAndNeedsListClone;

            public StepEnum                    Step        = StepEnum.schoolsIntro;
            /// <summary>
            /// Breadcrumb of chosen service ids; only regular services are pushed, so after a
            /// period or slot choice its last entry is still the service being registered.
            /// </summary>
            public List<int>                   needIds_Selected          = new List<int>();
            /// <summary>
            /// Path of group ids descended from the root, in order; SchoolGroups_Back replays it
            /// from AvailableSchools to rebuild a level.
            /// </summary>
            public List<int>                   groupsIds_Selected        = new List<int>();
            public bool                         pageLoaded    = false;
            public bool                         showAlert     = false;
            public string                      needName    ;

            /// <summary>
            /// Built as "A &gt; B &gt; " while descending and trimmed of the trailing separator
            /// once a leaf is reached.
            /// </summary>
            public string schoolGroupName="";
            public string wwwNotPossibleText = "";
            /// <summary>
            /// Numbered footnotes matching the markers that wwwNotPossibleTextList_Fill writes into
            /// option labels.
            /// </summary>
            public List<string> wwwNotPossibleTextList = new();
        }
        View view = new();

        /// <summary>
        /// Options currently offered at the service step: child services, period entries or the
        /// fixed morning/evening slots.
        /// </summary>
        ProfileServiceJson[]   RegisterArray_Show;
        /// <summary>
        /// Current level of the school group tree; reset to the roots when parameters are set and
        /// after a school is submitted.
        /// </summary>
        SchoolGroupJson[]      SchoolGroups_Show;

        public enum StepEnum
        {
            schoolsIntro,
            schools,
            schoolsSummary,
            needsIntro,
            needs,
        }


        #endregion


        #region Properties
        [Parameter]      public string                         ChildName             { get; set; }
        [Parameter]      public SchoolsAndServicesAllJson      NeedsAndSchoolsAll    { get; set; }
        [Parameter]      public CurrentNextPrevSeason          Season             { get; set; }


        [Parameter]      public ProfileSchoolJson              School                 { get; set; }

        [Parameter]      public ProfileAboListJson             AbosAndNeedsList       { get; set; }

        [Parameter]      public EventCallback                  OnClose                { get; set; }
        [Parameter]      public EventCallback                  OnDeleteSchool         { get; set; }
        [Parameter]      public EventCallback<int>             OnSubmitSchool         { get; set; }
        [Parameter]      public EventCallback<ProfileAboJson>  OnDeleteNeed           { get; set; }
        [Parameter]      public EventCallback<ProfileAboJson>  OnSubmitNeed           { get; set; }
        #endregion


        #region Events
        /// <summary>
        /// Runs on every parameter update, so both clones are re-taken and any unsubmitted
        /// SchoolClone edit is replaced; null collections become empty so later Length and Where
        /// calls work on them.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();

            NeedsAndSchoolsAll.AvailableSchools ??= Array.Empty<SchoolGroupJson>();
            NeedsAndSchoolsAll.AvailableServices ??= Array.Empty<ProfileServiceJson>();




            SchoolGroups_Show  = NeedsAndSchoolsAll.AvailableSchools;


            AbosAndNeedsList                 ??= new ProfileAboListJson();
            AbosAndNeedsList.AbosAndNeedsList  ??= new List<ProfileAboJson>();
            view.AbosAndNeedsListClone = AbosAndNeedsList.CreateDeepCopy();

            School ??= new ProfileSchoolJson();
            view.SchoolClone = School.CreateDeepCopy();

            // Starts from the stored school name; LoadPage(schoolsIntro) may replace it with the
            // full group path.
            view.schoolGroupName = view.SchoolClone.SchoolName;
            view.pageLoaded   = true;
        }
        /// <summary>
        /// Depth-first search: checks the current level first, then descends into each item's
        /// Children in order; returns null for an empty level or an id found nowhere.
        /// </summary>
        SchoolGroupJson GetGroupRecursive  (SchoolGroupJson[] parent, int groupId)
        {
            if (parent.Length == 0) return null;
            var found = parent.Where(x=>x.Id == groupId).FirstOrDefault();
            if (found == null)
                foreach (var item in parent)
                {
                    found = GetGroupRecursive(item.Children.ToArray(), groupId);
                    if (found != null) return found;
                }
            return found;
        }
        public void LoadPage(StepEnum step)
        {
            switch (step)
          {
            case StepEnum.schoolsIntro:
                // Without any school groups the school phase is skipped; the early return leaves
                // Step to the inner call.
                if (SchoolGroups_Show == null || SchoolGroups_Show.Length == 0)
                {
                    LoadPage(StepEnum.needsIntro); return;
                }
                else
                {
                    // Rebuilds the full path by walking ParentId up to 0, e.g. school 12 under
                    // group 5 under root 1 gives "Root > Group > School".
                    if (view.SchoolClone.School > 0)
                    {
                        var v = GetGroupRecursive(NeedsAndSchoolsAll.AvailableSchools, view.SchoolClone.School);
                        if (v!=null)
                        {
                            view.schoolGroupName = v.Name;
                            while (v.ParentId > 0)
                            {
                                v = GetGroupRecursive(NeedsAndSchoolsAll.AvailableSchools, v.ParentId);
                                view.schoolGroupName = v.Name + " > " + view.schoolGroupName;
                            }
                        }
                    }
                }
                break;
            case StepEnum.schools:
                // Starts a fresh descent: the breadcrumb and path text are cleared.
                view.groupsIds_Selected.Clear();
                view.schoolGroupName="";
                break;
            case StepEnum.needs:
                view.showAlert            = false;
                view.wwwNotPossibleTextList = new List<string>();
                view.wwwNotPossibleText   = "";
                view.needIds_Selected.Clear();
                view.needName = "";
                // Top-level services are those with ParentId 0; the footnotes are rebuilt for this
                // new list.
                RegisterArray_Show  = NeedsAndSchoolsAll.AvailableServices.Where(x => x.ParentId == 0).ToArray();
                wwwNotPossibleTextList_Fill();
                break;
            }
            view.Step          = step;
        }

        // un niveau à un seul choix, qui a lui-même des choix : il est sauté, à l'aller comme au retour
        bool SchoolGroups_SingleWithChilds() =>
            SchoolGroups_Show.Length == 1 && SchoolGroups_Show[0].Children != null && SchoolGroups_Show[0].Children.Any();

        /// <summary>
        /// Single throws if parentId is not on the current level. The loop then auto-descends
        /// through levels that offer one group with children, e.g. choosing A whose only child B
        /// has children [C, D] gives ids [A, B], name "A &gt; B &gt; " and shows [C, D].
        /// </summary>
        public void SchoolGroups_GetChilds(int parentId)
        {
            var found         = SchoolGroups_Show.Single(x=>x.Id == parentId);
            view.schoolGroupName += found.Name + " > ";
            view.groupsIds_Selected.Add(found.Id);
            SchoolGroups_Show = found.Children.ToArray();

            while (SchoolGroups_SingleWithChilds())
            {
                    view.schoolGroupName += SchoolGroups_Show[0].Name + " > ";
                    view.groupsIds_Selected.Add(SchoolGroups_Show[0].Id);
                    SchoolGroups_Show = SchoolGroups_Show[0].Children.ToArray();
            }

            // An empty level can only follow a clicked group with no children, since the loop
            // descends only into non-empty children, so found is the chosen leaf.
            if (SchoolGroups_Show.Length == 0)
            {
                view.schoolGroupName = view.schoolGroupName.TrimEnd(' ', '>');
                view.SchoolClone.School = found.Id;
                view.Step = StepEnum.schoolsSummary;
            }
        }
        /// <summary>
        /// Undoes one descent step, or returns to the intro when nothing has been chosen.
        /// </summary>
        public void SchoolGroups_Back()
        {
            if (view.groupsIds_Selected.Count > 0)
            {
                // Blanks the last segment but keeps the trailing separator, e.g. "A > B > C"
                // becomes "A > B > ", the same format used while descending.
                var v = view.schoolGroupName.TrimEnd(' ', '>').Split(" > ").ToList();
                v[v.Count - 1] = "";
                view.schoolGroupName = string.Join(" > ", v.ToArray());

                view.groupsIds_Selected.RemoveAt(view.groupsIds_Selected.Count - 1);

                if (view.groupsIds_Selected.Count > 0)
                {
                    // Replays the remaining ids from the roots: the first id is looked up among
                    // AvailableSchools, each further id among the previous children, ending on the
                    // children of the last id.
                    var collectArray = NeedsAndSchoolsAll.AvailableSchools.Where(x => x.Id == view.groupsIds_Selected[0]).Single().Children.ToArray();

                    for (int i = 1; i < view.groupsIds_Selected.Count; i++)
                        collectArray = collectArray.Where(x => x.Id == view.groupsIds_Selected[i]).Single().Children.ToArray();
                    SchoolGroups_Show = collectArray;
                    // Landing on an auto-skipped single-choice level would trap the user, so Back
                    // repeats until a real choice is shown.
                    if (SchoolGroups_SingleWithChilds())
                    {
                        SchoolGroups_Back(); return;
                    }
                }
                else 
                    SchoolGroups_Show = NeedsAndSchoolsAll.AvailableSchools;
                view.Step = StepEnum.schools;
            }
            else
            {
                view.Step = StepEnum.schoolsIntro;
            }
        }
        /// <summary>
        /// Clears the clone's school before notifying the parent, then returns to the intro.
        /// </summary>
        public async Task DeleteSchool_Click()
        {
            view.SchoolClone.School = 0;
            await OnDeleteSchool.InvokeAsync();
            LoadPage(StepEnum.schoolsIntro);
        }
        /// <summary>
        /// Sends the chosen group id, then resets the group list to the roots for the next visit
        /// before moving to the service phase.
        /// </summary>
        public async Task SubmitSchool_Click()
        {
            await OnSubmitSchool.InvokeAsync(view.SchoolClone.School);
            SchoolGroups_Show = NeedsAndSchoolsAll.AvailableSchools;

            LoadPage(StepEnum.needsIntro);
        }
        /// <summary>
        /// Validates the clicked option, then either descends to its sub-options or submits a
        /// registration when nothing is left to choose.
        /// </summary>
        public async Task RadioNeed_Change(int selectedId)
        {
            bool isValid = true;

            // Single throws if the id is not among the options currently shown.
            var selectedItem = RegisterArray_Show.Single(x => x.Id == selectedId);

            // possible ?
            if (!string.IsNullOrEmpty(selectedItem.wwwNotPossibleText))
            {
                view.needName = selectedItem.Label;
                view.wwwNotPossibleText = selectedItem.wwwNotPossibleText;
                isValid = false;
                LoadPage(StepEnum.needsIntro);
            }
            else if (selectedItem.TownNotAllowed)
            {
                view.needName = selectedItem.Label;
                view.wwwNotPossibleText = "Ce service n'est pas disponibles aux habitants extérieurs";
                isValid = false;
                LoadPage(StepEnum.needsIntro);
            }
            else if (selectedItem.AgeNotAllowed)
            {
                view.needName = selectedItem.Label;
                view.wwwNotPossibleText = "Ce service n'est pas adapté à l'age de l'individu";
                isValid = false;
                LoadPage(StepEnum.needsIntro);
            }
            // renew inscription
            else if (selectedItem.AboRenewAllowed)
            {
                // Renewal is refused while the renewal opening date is still in the future; the
                // registration branches below follow the same rule with their own dates.
                if (NeedsAndSchoolsAll.AboRenewDate > DateTime.Now)
                {
                    view.needName = selectedItem.Label;
                    view.wwwNotPossibleText = GetBadDateText(selectedItem);
                    isValid = false;
                    LoadPage(StepEnum.needsIntro);
                }
            }
            else  if (selectedItem.AboRegisterAdhAllowed)
            {
                if (NeedsAndSchoolsAll.AboRegisterAdhDate > DateTime.Now)
                {
                    view.needName = selectedItem.Label;
                    view.wwwNotPossibleText = GetBadDateText(selectedItem);
                    isValid = false;
                    LoadPage(StepEnum.needsIntro);
                }
            }
            else if (selectedItem.AboRegisterAllowed)  
            {
                if (NeedsAndSchoolsAll.AboRegisterDate > DateTime.Now)
                {
                    view.needName = selectedItem.Label;
                    view.wwwNotPossibleText = GetBadDateText(selectedItem);
                    isValid = false;
                    LoadPage(StepEnum.needsIntro);
                }
            }
            // MJC still open ?
            if (selectedItem.MaxAboMJC < 0)
            {
                view.needName = selectedItem.Label;
                view.wwwNotPossibleText = "Le nombre maximum d'adhérents a été atteint sur cette activité. Veuillez contacter la MJC.";
                isValid = false;
                LoadPage(StepEnum.needsIntro);
            }

            if (isValid)
            {
                // A regular service replaces the name, a period entry appends " > label", and a
                // perisco slot leaves the name unchanged.
                if (selectedItem.PeriodId == 0)
                    view.needName = selectedItem.Label;
                else if (selectedItem.AboContratPerisco==0)
                    view.needName = view.needName + " > " + selectedItem.Label;

                if (selectedItem.PeriodId == 0 && selectedItem.AboContratPerisco == 0)
                    view.needIds_Selected.Add(selectedItem.Id);

                // Chooses the next level: periods of the requested type (carrying the
                // PeriscoMode), three fixed slots for PeriscoMode 6, nothing after a period or
                // slot, otherwise child services.
                if (selectedItem.PeriodToSelect > 0)
                {
                    RegisterArray_Show = NeedsAndSchoolsAll.Periods
                    .Where(x => selectedItem.PeriodToSelect == x.IdType)
                    .Select(x => new ProfileServiceJson(x.Id, x.Name, x.Id, 0) { PeriscoMode = selectedItem.PeriscoMode })
                    .ToArray();
                }
                else
                if (selectedItem.PeriscoMode == 6)
                {
                    RegisterArray_Show = new ProfileServiceJson[] { new(1, "Matin", selectedItem.PeriodId, 1)
                                                                ,new(2, "Soir",  selectedItem.PeriodId, 2)
                                                                ,new(4, "Matin et Soir",  selectedItem.PeriodId, 4) };
                }
                else if (selectedItem.PeriodId != 0 || selectedItem.AboContratPerisco != 0)
                {
                    RegisterArray_Show = Array.Empty<ProfileServiceJson>();
                }
                else
                {
                    RegisterArray_Show = NeedsAndSchoolsAll.AvailableServices.Where(x => x.ParentId == selectedItem.Id).ToArray();
                }

                // Leaf reached. The label is the service label plus the text after the last '>' in
                // needName, e.g. "Cantine > Septembre" gives "Cantine Septembre".
                if (RegisterArray_Show.Length == 0)
                {
                    var need= NeedsAndSchoolsAll.AvailableServices.Single(x => x.Id == view.needIds_Selected[^1]).Label;
                    var period = (selectedItem.PeriodId == 0 ? "" : view.needName.Split('>')[^1]);
                    var textSelected = need + period; 

                    // An existing entry for the same service and period in the clone only raises
                    // the alert; nothing is submitted.
                    bool existInAbosList  = view.AbosAndNeedsListClone.AbosAndNeedsList.Any(x => x.ServiceId==view.needIds_Selected[^1] && x.PeriodId == selectedItem.PeriodId);
                    if (existInAbosList)
                        view.showAlert = true;
                    else
                    {
                        textSelected += selectedItem.AboContratPerisco == 0 ? "" : " " + selectedItem.Label;
                        var aboJ = new ProfileAboJson(0, view.needIds_Selected[^1], textSelected, "", selectedItem.PeriodId, selectedItem.AboContratPerisco, false);
                        await OnSubmitNeed.InvokeAsync(aboJ);
                    }
                    // LoadPage(needsIntro) does not reset showAlert, so the duplicate alert stays
                    // visible on the intro page.
                    LoadPage(StepEnum.needsIntro);
                }
                else
                wwwNotPossibleTextList_Fill();
            }
        }
        /// <summary>
        /// Numbers only the options that carry a refusal text, e.g. such options in second and
        /// fifth position get markers 1 and 2, and writes the marker into each item's
        /// localLabelDisabled.
        /// </summary>
        public void wwwNotPossibleTextList_Fill()
        {
            view.wwwNotPossibleTextList = new List<string>();
            var i = 1;
            foreach (var item in RegisterArray_Show)
            {
                if (!string.IsNullOrEmpty(item.wwwNotPossibleText))
                {
                    item.localLabelDisabled = $"{item.Label} (<i class=\"fa fa-comment text-warning cursor-pointer\" title=\"{item.wwwNotPossibleText}\"></i>{i})";
                    view.wwwNotPossibleTextList.Add($"({i}) {item.wwwNotPossibleText}");
                    i++;
                }
            }
        }
        /// <summary>
        /// Lists all three opening dates whichever rule failed.
        /// </summary>
        public string GetBadDateText(ProfileServiceJson parent)
        {
            return $"<b>DEMANDE IMPOSSIBLE</b> : Les inscriptions sont ouvertes selon ces dates :<ul>" +
              $"<li>Renouvellement à une activité : à partir du {NeedsAndSchoolsAll.AboRenewDate.ToShortDateString()}</li>" +
              $"<li>Inscription (adhérents) : à partir du {NeedsAndSchoolsAll.AboRegisterAdhDate.ToShortDateString()}</li>" +
              $"<li>Inscription (non adhérents) : à partir du {NeedsAndSchoolsAll.AboRegisterDate.ToShortDateString()}</ul>";
        }
        /// <summary>
        /// Pops one service level. The name loses its last '&gt;' segment, e.g. "A &gt; B" becomes
        /// "A", and a single segment clears it. The list is rebuilt from the children of the new
        /// last id, or the top level when none remain.
        /// </summary>
        public void RegisterNeed_Back()
        {
            if (view.needIds_Selected.Count == 0)
            {
                LoadPage(StepEnum.needsIntro);
                return;
            }

            var needName = view.needName.TrimEnd('>').Split('>');
            if (needName.Length < 2) view.needName = string.Empty;
            else
            {
                needName[^1] = string.Empty;
                view.needName = string.Join('>', needName.ToArray()).TrimEnd().TrimEnd('>').TrimEnd(); ;
            }

            view.needIds_Selected.RemoveAt(view.needIds_Selected.Count - 1);
            var last = view.needIds_Selected.Count > 0 ? view.needIds_Selected[^1] : 0;
           
            RegisterArray_Show = NeedsAndSchoolsAll.AvailableServices.Where(x => x.ParentId == last).ToArray();
            wwwNotPossibleTextList_Fill();
            view.Step = StepEnum.needs;
        }
        public async Task DeleteNeed_Click(ProfileAboJson need)
        {
            // Clears any alert and refusal text before the parent removes the entry, then returns
            // to the intro.
            view.showAlert = false;
            view.wwwNotPossibleText = "";
            await OnDeleteNeed.InvokeAsync(need);
            LoadPage(StepEnum.needsIntro);
        }
        #endregion
    }
}
