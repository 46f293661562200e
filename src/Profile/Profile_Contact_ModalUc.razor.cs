/*
 * Blazor code-behind for a contact modal: on submit it asks the model for its validation errors,
 * shows them if there are any, and otherwise hands the model to the parent through OnSubmit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AmiLite;
using Microsoft.AspNetCore.Components;
using wPostGet_All;

namespace pelroLin.Profile
{
    public partial class Profile_Contact_ModalUc
    {
        #region ========== Paramètres du composant ==========

        [Parameter] public FamilyProfile_wContactJson Model { get; set; }
        [Parameter] public ObjetId[] ContactQualifs { get; set; }
        [Parameter] public EventCallback<FamilyProfile_wContactJson> OnSubmit { get; set; }
        [Parameter] public EventCallback OnClose { get; set; }

        #endregion

        #region ========== Fields ==========

        private bool PageLoaded;
        private List<string> ListError { get; set; }
        private bool ErrorDisplay = false;

        #endregion

        protected override void OnInitialized()
        {
            PageLoaded = true;
        }

        private async Task onSubmit()
        {
            // The model validates itself, and any entry in the returned list blocks the callback.
            ListError = Model.wContactErrorList("");

            if(ListError.Any())
            {
                ErrorDisplay = true;
            }
            else
            {
                // Clearing the flag first hides errors left from an earlier failed attempt before
                // the parent receives the model.
                ErrorDisplay = false;
                await OnSubmit.InvokeAsync(Model);
            }
        }
    }
}
