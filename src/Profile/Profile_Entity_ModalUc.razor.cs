/*
 * Validates a family profile entity edited in a modal and hands it back to the parent only when it
 * passes. On submit, the birth name is first cleared when it duplicates the name. The model is
 * then checked with EntityErrorList, using different flags for a deceased role. The resulting
 * errors are stored in ListError and Error, and OnSubmit is raised only when no error is found.
 */
using AmiLite.Enums;
using AmiLite.HtmlOptions;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using wMalice_Code;
using wMalice_Components;
using wPostGet_All;
namespace pelroLin.Profile
{
    public partial class Profile_Entity_ModalUc
    {
        #region Param *******************************************************
        #region Basic
        /// <summary>
        /// Id de l'element
        /// </summary>
        [Parameter]
        public string Id { get; set; }

        /// <summary>
        /// Le model de l'element
        /// </summary>
        [Parameter]
        public FamilyProfile_RespConjJson Model { get; set; }

        /// <summary>
        /// Indique le role de l'element
        /// </summary>
        [Parameter]
        public bool IsConjoint { get; set; }

        /// <summary>
        /// EventCallBack pour la validation du formulaire
        /// </summary>
        [Parameter]
        public EventCallback<FamilyProfile_RespConjJson> OnSubmit { get; set; }
        /// <summary>
        /// EventCallBack pour la demande de changement d'email
        /// </summary>
        [Parameter]
        public EventCallback OnChangeEmail { get; set; }
        [Parameter]
        public EventCallback OnAskConjointName { get; set; }
        [Parameter]
        public EventCallback OnAskConjointAddress { get; set; }
        [Parameter]
        public EventCallback OnAskConjointPhoneStr { get; set; }
        [Parameter]
        public EventCallback OnClose { get; set; }
        #endregion
        #endregion

        #region Variable ****************************************************
        #region Comportement
        /// <summary>
        /// Set by onSubmit: true when the last validation returned at least one error.
        /// </summary>
        private bool Error { get; set; }
        /// <summary>
        /// Messages from the last validation; null until onSubmit first runs.
        /// </summary>
        private List<string> ListError { get; set; }
        #endregion
        #endregion

        #region Event ********************************************************
        async Task onSubmit()
        {
            // For entities not from FranceConnect, a birth name equal to the name after trimming
            // is dropped: "Dupont " with name "Dupont" becomes "". A null birth name matches only
            // a null name.
            if(Model.FromFranceConnect==NonOui.Non && Model.Birthname?.Trim() == Model.Name)
            {
                Model.Birthname = ""; 
            }

            // The deceased role passes true for the last two flags; every other role passes false.
            if (Model.Role == ForWho.Defunt)
            {
                ListError = Model.EntityErrorList(Model.Role.ToString(), true, true, true);
            }
            else
            {
                ListError = Model.EntityErrorList(Model.Role.ToString(), true, false, false);
            }
            // The parent is notified only with a model whose error list is empty.
            if (ListError.Any())
            {
                Error = true;
            }
            else
            {
                Error = false;
                await OnSubmit.InvokeAsync(Model);
            }

        }
        #endregion
    }
}
