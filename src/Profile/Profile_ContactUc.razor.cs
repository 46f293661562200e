/*
 * Code-behind declaring the two inputs a Blazor contact component receives: the contact model and
 * qualifier identifiers.
 */
using AmiLite;
using Microsoft.AspNetCore.Components;
using wPostGet_All;

namespace pelroLin.Profile
{
    public partial class Profile_ContactUc
    {
        [Parameter] public FamilyProfile_wContactJson Model { get; set; }
        [Parameter] public ObjetId[] ContactQualifs { get; set; }
    }
}
