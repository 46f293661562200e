/*
 * Caches client settings after the first successful API read, signalling the layout when they
 * arrive; Clear drops them and the cached user so both are fetched again.
 */
using AmiLite;
using MaliceLite;

namespace wMalice_Code;

public class wMaliceMemoryService : IwMaliceMemoryService
{
   private readonly IClientToApi Api;
   private readonly ClientToApiUser User;
   private APIJson ApiParams;

   public wMaliceMemoryService(IClientToApi api, ClientToApiUser user)
   {
      Api = api;
      User = user;
   }

   public event Action OnLayoutNeedRefresh;

   public async Task<APIJson> ApiParamsGetAsync()
   {
      if (ApiParams == null)
      {
         ApiParams = (await Api.Get<APIJson>(ClientToApi.Area.Area0_TechAndLite, "apiparams", "login")).ObjectResult;
         // No event on a failed read: ApiParams stays null and the next call asks the API again.
         if (ApiParams != null) OnLayoutNeedRefresh?.Invoke();
      }
      return ApiParams;
   }

   public Task Clear()
   {
      ApiParams = null;
      User.Clear();
      OnLayoutNeedRefresh?.Invoke();
      return Task.CompletedTask;
   }
}
