/*
 * Loads the saved API parameters and the current user when the layout starts, marking the session
 * expired if either is missing. It then subscribes to the memory service's refresh event so the
 * layout can be redrawn on request. Logout and reconnect both close the global modal before
 * navigating.
 */
using AmiLite;
using MaliceLite;
using Microsoft.AspNetCore.Components;

namespace pelroLin.Malice;
public partial class _MaliceNoLayout : _LayoutWithSpinnerApi
{
   // ----------------------------------------------------------------
   #region Paramètres
   // ----------------------------------------------------------------

   [Inject] private wMalice_Code.IwMaliceMemoryService wMaliceMemory { get; set; } = default!;

   [Inject] private IClientToApiUser wUser { get; set; } = default!;

   [Inject] private IClientToApi Api { get; set; } = default!;

   [Inject] private NavigationManager Nav { get; set; } = default!;


   public APIJson? ApiParameters { get; set; }

   private bool SessionExpired = false;

   private int FromMalice = 0;

   private bool PageLoaded = false;

   protected override async Task OnInitializedAsync()
   {
      ApiParameters = await wMaliceMemory.ApiParamsGetAsync();

      ApiUser? user = await wUser.UserGetAsync();

      // When either value is null, FromMalice keeps its default of 0.
      if (ApiParameters == null || user == null)
      {
         SessionExpired = true;
      }
      else
      {
         FromMalice = user.FromForm;
      }

      wMaliceMemory.OnLayoutNeedRefresh += OnLayoutNeedRefresh;

      // Set only after both awaits finish, so it marks the point where the session state is known.
      PageLoaded = true;
   }

   private void OnLayoutNeedRefresh()
   {
      StateHasChanged();
   }

   #endregion



   private async Task Logout(bool directLogin = false)
   {
      GlobalModal.GlobalModal_Close();

      await Api.Get<BaseStr>(ClientToApi.Area.Area0_TechAndLite, "logout", "login", true);

      // Local memory is cleared after the server logout call returns.
      await wMaliceMemory.Clear();

      Nav.NavigateTo(directLogin ? "login" : "/");
   }

   private async Task ButtonModalFromMaliceReconnect_Click()
   {
      GlobalModal.GlobalModal_Close();

      // The current address is escaped so it survives intact as a single query value.
      Nav.NavigateTo("loginfrommalicedisconnected?url=" + Uri.EscapeDataString(Nav.Uri));
   }


}
