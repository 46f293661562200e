/*
 * Sends GET and POST calls to the Malice API and wraps each outcome in an ApiResult instead of
 * throwing on HTTP, network, JSON or timeout failures. Counters of running calls and posts drive
 * Loading and Locked, and OnChange fires when a call starts and ends so a layout can redraw. A 401
 * switches the shared GlobalModal to the expired-session state; ShowPopupError and ShowModal put
 * other messages in it.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using AmiLite.HtmlOptions;
using Microsoft.Extensions.Configuration;

namespace MaliceLite;

/// <summary>
/// Appels HTTP à l'API Malice (réglage ApiUrl) : {ApiUrl}/{area}/{targetUrl}/{url}.
/// </summary>
public class ClientToApi : IClientToApi
{
   public enum Area
   {
      Area0_TechAndLite,
      OwnerService,
   }

   private readonly HttpClient Http;
   private readonly string ApiUrl;
   private int CallsRunning;
   private int PostsRunning;

   public ClientToApi(HttpClient http, IConfiguration config)
   {
      Http = http;
      ApiUrl = config["ApiUrl"]?.TrimEnd('/');
   }

   public bool Loading => CallsRunning > 0;
   public bool Locked => PostsRunning > 0;
   public ModalClass GlobalModal { get; } = new();
   public event Action OnChange;

   public Task<ApiResult<T>> Get<T>(Area area, string url, string targetUrl = "", bool isArray = false)
      => SendAsync<T>(HttpMethod.Get, area, url, targetUrl, null, isArray);

   public Task<ApiResult<T>> Post<T>(Area area, string url, string targetUrl, object data, bool isArray = false)
      => SendAsync<T>(HttpMethod.Post, area, url, targetUrl, data, isArray);

   private async Task<ApiResult<T>> SendAsync<T>(HttpMethod method, Area area, string url, string targetUrl, object data, bool isArray)
   {
      // Empty parts are dropped before joining, and targetUrl comes before url:
      // Get(Area0_TechAndLite, "user", "login") gives {ApiUrl}/Area0_TechAndLite/login/user, and
      // with an empty targetUrl no double slash appears.
      var request = new HttpRequestMessage(method, string.Join("/", new[] { ApiUrl, area.ToString(), targetUrl, url }.Where(s => !string.IsNullOrEmpty(s))));
      if (method == HttpMethod.Post)
      {
         request.Content = JsonContent.Create(data);
         PostsRunning++;
      }
      CallsRunning++;
      // Listeners learn that Loading, and Locked for a post, turned on before the request is
      // awaited.
      OnChange?.Invoke();
      var apiResult = new ApiResult<T>();
      try
      {
         using var response = await Http.SendAsync(request);
         string body = await response.Content.ReadAsStringAsync();
         apiResult.StatusCode = (int)response.StatusCode;
         if (response.StatusCode == HttpStatusCode.Unauthorized)
         {
            // Only the display type changes here: Msg and Title keep whatever the previous message
            // held.
            GlobalModal.Display = ModalClass.ApiDisplayType.Expired;
            apiResult.ErrorMsg = "Votre session a expirée.";
         }
         else if (!response.IsSuccessStatusCode)
         {
            apiResult.ErrorMsg = string.IsNullOrWhiteSpace(body) ? $"Erreur {apiResult.StatusCode} ({response.ReasonPhrase})" : body;
         }
         else
         {
            // An empty success body is read as "[]" for arrays and "null" otherwise, so isArray
            // callers get an empty collection rather than null.
            apiResult.ObjectResult = JsonSerializer.Deserialize<T>(string.IsNullOrWhiteSpace(body) ? (isArray ? "[]" : "null") : body, JsonSerializerOptions.Web);
            apiResult.Success = true;
         }
      }
      catch (Exception e) when (e is HttpRequestException or JsonException or TaskCanceledException)
      {
         apiResult.ErrorMsg = "Le serveur Malice ne répond pas correctement : " + e.Message;
      }
      finally
      {
         // Runs whatever the outcome, so both counters fall back and listeners are told the call
         // ended.
         CallsRunning--;
         if (method == HttpMethod.Post) PostsRunning--;
         OnChange?.Invoke();
      }
      return apiResult;
   }

   public bool ShowPopupError<T>(ApiResult<T> apiResult)
   {
      if (apiResult.Success) return false;
      // A 401 already switched GlobalModal to the expired state in SendAsync, so no error modal
      // replaces it; the method still returns true.
      if (apiResult.StatusCode != (int)HttpStatusCode.Unauthorized)
      {
         GlobalModal.Show(ModalClass.ApiDisplayType.Modal, new ApiMsg(WebColor.Danger, apiResult.ErrorMsg, "", "Erreur"));
      }
      OnChange?.Invoke();
      return true;
   }

   /// <summary>Un message avec un titre s'affiche en modale, sans titre en bandeau (toast).</summary>
   public void ShowModal(ApiMsg msg)
   {
      GlobalModal.Show(string.IsNullOrEmpty(msg.Title) ? ModalClass.ApiDisplayType.Toast : ModalClass.ApiDisplayType.Modal, msg);
      OnChange?.Invoke();
   }
}
