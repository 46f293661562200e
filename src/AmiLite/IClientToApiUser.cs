namespace AmiLite;

/// <summary>
/// L'utilisateur connecté : lu une fois auprès de l'API puis gardé ; null quand il n'y a pas de session.
/// </summary>
public interface IClientToApiUser
{
   Task<ApiUser> UserGetAsync();
}
