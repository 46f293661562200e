using AmiLite.HtmlOptions;

namespace MaliceLite;

/// <summary>
/// Les appels à l'API Malice. Un appel en cours et les messages à afficher sont publiés au layout (OnChange).
/// </summary>
public interface IClientToApi
{
   /// <summary>Vrai tant qu'un appel est en cours.</summary>
   bool Loading { get; }

   /// <summary>Vrai tant qu'un envoi de données (Post) est en cours : la page est verrouillée.</summary>
   bool Locked { get; }

   /// <summary>Le message global (toast, modale, session expirée) affiché par le layout.</summary>
   ModalClass GlobalModal { get; }

   /// <summary>Levé quand Loading, Locked ou GlobalModal changent.</summary>
   event Action OnChange;

   Task<ApiResult<T>> Get<T>(ClientToApi.Area area, string url, string targetUrl = "", bool isArray = false);

   Task<ApiResult<T>> Post<T>(ClientToApi.Area area, string url, string targetUrl, object data, bool isArray = false);

   /// <summary>Affiche l'erreur de l'appel dans la modale globale ; vrai s'il y a eu une erreur.</summary>
   bool ShowPopupError<T>(ApiResult<T> apiResult);

   /// <summary>Affiche un message : en modale s'il a un titre, sinon en bandeau (toast).</summary>
   void ShowModal(ApiMsg msg);
}
