/*
 * Code-behind for a Blazor form that edits one child's health record: doctor and social security
 * details, equipment, medical treatment, health problems and three allergy lists. On
 * initialization it loads the API parameters, creates any missing allergy containers, and sets six
 * checkbox flags from whether the model already holds text. Unchecking a box blanks the matching
 * model text, and each flag setter also picks a border CSS class. Submitting requires the doctor,
 * the doctor's phone and the social security number, recomputes the flags, marks the record
 * validated by the family and passes the model to the parent.
 */
using AmiLite;
using AmiLite.Enums;
using AmiLite.HtmlOptions;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using wMalice_Code;
using wMalice_Components;
using wMalice_Components.Binding;
using wPostGet_All;

namespace pelroLin.Profile;
public partial class Profile_Child_HealthUc
{
    [Inject] IwMaliceMemoryService wMemory { get; set; }
    [Inject] IJSRuntime JS { get; set; }
    [Parameter] public string Title { get; set; }
    [Parameter] public FamilyProfile_Child_HealthJson Model { get; set; }
    [Parameter] public int ChildIndex { get; set; } = 0;
    [Parameter] public EventCallback<FamilyProfile_Child_HealthJson> OnSubmit { get; set; }
    [Parameter] public EventCallback OnClose { get; set; }

    APIJson ApiParameters;
    bool pageLoaded = false;
    bool _MedicalTreatment_Checked;
    string medicalTreatment_BorderClass;
    /// <summary>
    /// The setter keeps the border class in step with the flag: true gives "border-info", false
    /// gives "disabledborder". The five flags below follow the same pattern. Set the flag through
    /// the property rather than the backing field, or the class goes stale.
    /// </summary>
    bool MedicalTreatment_Checked
    {
        get { return _MedicalTreatment_Checked; }
        set { medicalTreatment_BorderClass = value ? "border-info" : "disabledborder";_MedicalTreatment_Checked = value; }
    }
    bool _Food_Checked;
    string food_BorderClass;
    bool Food_Checked
    {
        get { return _Food_Checked; }
        set { food_BorderClass = value ? "border-info" : "disabledborder"; _Food_Checked = value; }
    }
    bool _Medic_Checked;
    string medic_BorderClass;
    bool Medic_Checked
    {
        get { return _Medic_Checked; }
        set { medic_BorderClass = value ? "border-info" : "disabledborder"; _Medic_Checked = value; }
    }
    bool _Equipment_Checked;
    string equipment_BorderClass;
    bool Equipment_Checked
    {
        get { return _Equipment_Checked; }
        set { equipment_BorderClass = value ? "border-info" : "disabledborder"; _Equipment_Checked = value; }
    }
    bool _HealthIssue_Checked;
    string healthIssue_BorderClass;
    bool HealthIssue_Checked
    {
        get { return _HealthIssue_Checked; }
        set { healthIssue_BorderClass = value ? "border-info" : "disabledborder"; _HealthIssue_Checked = value; }
    }
    bool _Other_Checked;
    string other_BorderClass;
    bool Other_Checked
    {
        get { return _Other_Checked; }
        set { other_BorderClass = value ? "border-info" : "disabledborder"; _Other_Checked = value; }
    }


    protected override async Task OnInitializedAsync()
    {
        ApiParameters = await wMemory.ApiParamsGetAsync();

        // Allergies and its three lists must exist before CleanBeforeShowOrSubmit runs, because it
        // calls Any on each list.
        if (Model.Allergies == null)
            Model.Allergies = new FamilyProfile_Child_HealthJson.Allergy();
        if (Model.Allergies.FoodPbs == null) Model.Allergies.FoodPbs = new();
        if (Model.Allergies.MedPbs == null) Model.Allergies.MedPbs = new();
        if (Model.Allergies.OtherPbs == null) Model.Allergies.OtherPbs = new();

        CleanBeforeShowOrSubmit();

        pageLoaded = true;
    }


    private async Task onSubmit()
    {
        // If any of the three fields is null or empty, the form shows an alert, scrolls to DrDiv
        // and returns. The model is then not marked validated and OnSubmit is not raised.
        // Whitespace-only values pass this check.
        if (string.IsNullOrEmpty(Model.Dr) || string.IsNullOrEmpty(Model.DrPhone) || string.IsNullOrEmpty(Model.NumSecSoc))
        {
            await JS.InvokeVoidAsync("alert", $"Le médecin traitant et le numéro de sécurité sociale sont requis");
            await JS.InvokeVoidAsync("scrollToFragmentWithSmooth", "DrDiv");
            return;
        }

        // This only recomputes the flags from the content; it does not clear the model. For
        // example, if every FoodPbs entry has a whitespace-only Pb, Food_Checked becomes false,
        // but those entries are sent unchanged.
        CleanBeforeShowOrSubmit();
        Model.ValidatedByFamily = NonOui.Oui;
        await OnSubmit.InvokeAsync(Model);
    }


    /// <summary>
    /// The selector is 0 for food, 1 for medication and 2 for other; any other value does nothing.
    /// Unchecking blanks Pb and Solution on every entry but keeps the entries. Checking leaves the
    /// existing data as it is.
    /// </summary>
    private void ChangeAllergies(bool check, int food0Medic1Other2)
    {
        if (food0Medic1Other2 == 0)//food
        {
            Food_Checked = check;
            if (!Food_Checked)
                Model.Allergies.FoodPbs.ForEach(x => { x.Pb = string.Empty; x.Solution = string.Empty; });
        }
        else if (food0Medic1Other2 == 1)//drug
        {
            Medic_Checked = check;
            if (!Medic_Checked)
                Model.Allergies.MedPbs.ForEach(x => { x.Pb = string.Empty; x.Solution = string.Empty; });
        }
        else if (food0Medic1Other2 == 2)//other
        {
            Other_Checked = check;
            if (!Other_Checked)
                Model.Allergies.OtherPbs.ForEach(x => { x.Pb = string.Empty; x.Solution = string.Empty; });
        }
    }

    /// <summary>
    /// The selector is 0 for Equipment, 1 for MedTrt and 2 for HealthPb; any other value does
    /// nothing. Unchecking empties that one string field.
    /// </summary>
    private void ChangeHealthProblems(bool check, int device0Treatment1HealthPb2)
    {
        if (device0Treatment1HealthPb2 == 0)
        {
            Equipment_Checked = check;
            if (!Equipment_Checked)
                Model.Equipment = string.Empty;
        }
        else if (device0Treatment1HealthPb2 == 1)
        {
            MedicalTreatment_Checked = check;
            if (!MedicalTreatment_Checked)
                Model.MedTrt = string.Empty;
        }
        else if (device0Treatment1HealthPb2 == 2)
        {
            HealthIssue_Checked = check;
            if (!HealthIssue_Checked)
                Model.HealthPb = string.Empty;
        }
    }

    private void CleanBeforeShowOrSubmit()
    {
        Equipment_Checked = !string.IsNullOrWhiteSpace(Model.Equipment);
        HealthIssue_Checked = !string.IsNullOrWhiteSpace(Model.HealthPb);
        MedicalTreatment_Checked = !string.IsNullOrWhiteSpace(Model.MedTrt);
        // The allergy flags look only at Pb, so an entry that has only Solution text leaves its
        // box unchecked.
        Food_Checked = Model.Allergies.FoodPbs.Any(x => !string.IsNullOrWhiteSpace(x.Pb));
        Medic_Checked = Model.Allergies.MedPbs.Any(x => !string.IsNullOrWhiteSpace(x.Pb));
        Other_Checked = Model.Allergies.OtherPbs.Any(x => !string.IsNullOrWhiteSpace(x.Pb));
    }

}
