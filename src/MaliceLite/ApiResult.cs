namespace MaliceLite;

/// <summary>
/// Réponse d'un appel à l'API : l'objet reçu, ou le message d'erreur.
/// </summary>
public class ApiResult<T>
{
   public bool Success { get; set; }
   public int StatusCode { get; set; }
   public string ErrorMsg { get; set; }
   public T ObjectResult { get; set; }
}
