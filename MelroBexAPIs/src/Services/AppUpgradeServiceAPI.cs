/*
 * Lists releases, sorted by published date in descending order, and returns them as
 * AppUpgradesModelAPI through the HttpService singleton. The constructor can set the base address
 * of the static HttpClient that all instances share.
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
    public class AppUpgradeServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        /// <summary>
        /// This is the same path AppReleaseServiceAPI requests; only the deserialized type differs.
        /// </summary>
        private const string _apiAppUpgradeService = "releases?sort_field=published_at&sort_direction=DESC&with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppUpgradeServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppUpgradesModelAPI> GetJsonAppUpgradesAsync<T>() { 
            return await HttpService.GetAsync<AppUpgradesModelAPI>(_apiAppUpgradeService,false);  
        }  
    }
}
