/*
 * Sends contact messages to the messages/send endpoint, and can read the same path with a GET as
 * AppContactUsModelAPI. Both calls go through the HttpService singleton. The POST puts every field
 * in the query string, sends a null body, and deserializes the response text into ReturnAPIs.
 */
using MelroBex.Core.Helpers;
using MelroBex.APIs.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MelroBex.APIs.Services
{
    public class AppContactUsServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        private const string _apiAppContactUsService = "messages/send";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;
        public AppContactUsServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppContactUsModelAPI> GetJsonAppContactUsAsync<T>()
        {
            return await HttpService.GetAsync<AppContactUsModelAPI>(_apiAppContactUsService, false); ;
        }
        /// <summary>
        /// The fields travel in the query string, each value escaped. The token parameter is not sent.
        /// </summary>
        public async Task<Models.ReturnAPIs> PostSendMessageAsync<T>(string name, string email, string phone, string subject, string message, string token)
        {
            // Every field must be non-null, since Uri.EscapeDataString throws on null. The
            // escaping turns a name such as "a b&c" into "a%20b%26c", so spaces and ampersands
            // cannot split or add parameters.
            var request = await HttpService.PostAsync<ReturnAPIs>(_apiAppContactUsService
                + "?name=" + Uri.EscapeDataString(name)
                + "&email=" + Uri.EscapeDataString(email)
                + "&phone=" + Uri.EscapeDataString(phone)
                + "&subject=" + Uri.EscapeDataString(subject)
                + "&message=" + Uri.EscapeDataString(message), null);
            // The response body is read as a string and parsed again with Newtonsoft here, rather
            // than taking a typed result from HttpService.
            var resContent = request.Content.ReadAsStringAsync().Result;
            return JsonConvert.DeserializeObject<Models.ReturnAPIs>(resContent);
        }
    }
}
