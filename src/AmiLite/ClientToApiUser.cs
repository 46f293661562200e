/*
 * Reads the logged-in user from the API on first use and keeps it until Clear; a failed call
 * leaves it null, so the next call asks again.
 */
using MaliceLite;

namespace AmiLite;

public class ClientToApiUser : IClientToApiUser
{
   private readonly IClientToApi Api;
   private ApiUser User;

   public ClientToApiUser(IClientToApi api)
   {
      Api = api;
   }

   public async Task<ApiUser> UserGetAsync()
   {
      if (User == null)
      {
         User = (await Api.Get<ApiUser>(ClientToApi.Area.Area0_TechAndLite, "user", "login")).ObjectResult;
      }
      return User;
   }

   /// <summary>Oublie l'utilisateur : il sera relu au prochain appel.</summary>
   public void Clear() => User = null;
}
