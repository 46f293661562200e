/*
 * Blazor component code that, on initialization, reads the screen size through JavaScript interop
 * and opens an API modal when the model requests API data but is empty. The modal's validate
 * button sends CPforApi to the parent's callback and then closes the modal.
 */
using AmiLite.Enums;
using AmiLite.HtmlOptions;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using wMalice_Components.Modal.Components;
using wPostGet_All;

namespace pelroLin.Profile
{
    public partial class Profile_HomeUc : ComponentBase
    {
        [Inject] private IJSRuntime JsRuntime { get; set; }


        [Parameter] public FamilyProfile_HomeJson Model { get; set; }
        [Parameter] public AmiLite.ObjetIdPlus[] Organismes { get; set; }

        [Parameter] public EventCallback<string> OnAskToApi { get; set; }

        private bool PageLoaded { get; set; } = false;
        private bool MobileSize { get; set; }
        string CPforApi { get; set; }

        eModal Modal = eModal.none;
        private enum eModal
        {
            none, modalApi
        }

        protected override async Task OnInitializedAsync()
        {
            int[] resultat = await JsRuntime.InvokeAsync<int[]>("getScreenDimensions");
            // The first array element is treated as width: 480 gives mobile, while 0 or 500 does
            // not.
            MobileSize = resultat[0] > 0 && resultat[0] < 500;
            // A null Model always leaves the modal closed.
            Modal = Model != null && Model.ApiParticulier && Model.Empty ? eModal.modalApi : eModal.none;


            this.PageLoaded = Model != null;
        }

        async Task ButtonApiAskValid_Click()
        {
            await this.OnAskToApi.InvokeAsync(this.CPforApi);
            // The modal closes only after the parent's callback task completes.
            Modal = eModal.none;
        }

    }
}
