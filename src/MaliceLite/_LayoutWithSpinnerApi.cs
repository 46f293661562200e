using Microsoft.AspNetCore.Components;

namespace MaliceLite;

/// <summary>
/// Layout qui suit les appels à l'API : indicateur de chargement, verrouillage de la page, message global.
/// </summary>
public class _LayoutWithSpinnerApi : LayoutComponentBase, IDisposable
{
   [Inject] private IClientToApi ClientApi { get; set; } = default!;

   /// <summary>Vrai tant qu'un appel à l'API est en cours.</summary>
   protected bool ApiLoading => ClientApi.Loading;

   /// <summary>Vrai tant qu'un envoi de données est en cours : la page ne réagit plus.</summary>
   protected bool PageLock => ClientApi.Locked;

   /// <summary>Le message global (toast, modale, session expirée).</summary>
   protected ModalClass GlobalModal => ClientApi.GlobalModal;

   protected override void OnInitialized()
   {
      ClientApi.OnChange += ClientApi_Change;
   }

   private void ClientApi_Change() => InvokeAsync(StateHasChanged);

   public virtual void Dispose()
   {
      ClientApi.OnChange -= ClientApi_Change;
   }
}
