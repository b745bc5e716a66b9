/*
 * Loads the instruction list, sorted ascending by order, and returns it as AppHelpModelAPI. The
 * single fetch method calls the HttpService singleton. The constructor only touches the static
 * HttpClient and the static cache, both shared across instances.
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
    public class AppHelpServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        /// <summary>
        /// The sort order is fixed inside the path, and no method parameter can change it.
        /// </summary>
        private const string _apiAppHelpService = "instructions?sort_field=order&sort_direction=ASC&with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppHelpServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppHelpModelAPI> GetJsonAppHelpAsync<T>()
        {
            return await HttpService.GetAsync<AppHelpModelAPI>(_apiAppHelpService,false);
        }
       
    }
}
