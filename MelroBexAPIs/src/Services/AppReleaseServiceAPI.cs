/*
 * Lists releases, newest published first, and returns them as AppReleasesModelAPI through the
 * HttpService singleton. The constructor can set the base address of the static HttpClient that
 * all instances share.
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
    public class AppReleaseServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        /// <summary>
        /// This is the same path AppUpgradeServiceAPI requests; only the result type differs.
        /// </summary>
        private const string _apiAppReleaseService = "releases?sort_field=published_at&sort_direction=DESC&with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppReleaseServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppReleasesModelAPI> GetJsonAppReleasesAsync<T>() { 
            return await HttpService.GetAsync<AppReleasesModelAPI>(_apiAppReleaseService,false);  
        }  
    }
}
