/*
 * Redirects requests for the public address-search host to the configured AddressApiUrl, keeping
 * path and query; with no setting, every request passes unchanged.
 */
namespace pelroLin;

/// <summary>
/// Envoie les recherches d'adresses (api-adresse.data.gouv.fr) à l'adresse du réglage AddressApiUrl.
/// </summary>
public class AddressApiHandler : DelegatingHandler
{
   private const string AddressHost = "api-adresse.data.gouv.fr";
   private readonly Uri AddressApiUrl;

   public AddressApiHandler(string addressApiUrl)
   {
      AddressApiUrl = string.IsNullOrEmpty(addressApiUrl) ? null : new Uri(addressApiUrl);
   }

   protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
   {
      if (AddressApiUrl != null && request.RequestUri?.Host == AddressHost)
      {
         // The leading slash is trimmed so the path resolves relative to the base address instead
         // of replacing the base's own path.
         request.RequestUri = new Uri(AddressApiUrl, request.RequestUri.PathAndQuery.TrimStart('/'));
      }
      return base.SendAsync(request, cancellationToken);
   }
}
