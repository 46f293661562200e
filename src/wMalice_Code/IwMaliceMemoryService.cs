using AmiLite;

namespace wMalice_Code;

/// <summary>
/// Les paramètres du client (APIJson) : lus une fois auprès de l'API puis gardés.
/// </summary>
public interface IwMaliceMemoryService
{
   Task<APIJson> ApiParamsGetAsync();

   /// <summary>Levé quand les paramètres changent : le layout se redessine.</summary>
   event Action OnLayoutNeedRefresh;

   /// <summary>Oublie les paramètres et l'utilisateur (fin de session).</summary>
   Task Clear();
}
