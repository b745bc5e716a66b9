/*
 * Reads the FAQ page and returns it as AppFQSModelAPI through the HttpService singleton. The
 * constructor sets the base address on the static HttpClient, which every instance shares, and
 * replaces the static cache dictionary.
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
    public class AppFQsServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        /// <summary>
        /// Path and query string form one constant and are passed to HttpService.GetAsync as is.
        /// </summary>
        private const string _apiAppFQsService = "pages/faq?with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppFQsServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                // With the default empty argument, this is skipped and the static client keeps any
                // base address set by an earlier construction.
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }

        public async Task<AppFQSModelAPI> GetJsonAppFQSAsync<T>()
        {
            return await HttpService.GetAsync<AppFQSModelAPI>(_apiAppFQsService,false);
        }
    }
}
