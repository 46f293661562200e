namespace MaliceLite;

/// <summary>
/// Une chaîne renvoyée par l'API.
/// </summary>
public class BaseStr
{
   public string Str { get; set; }
}
