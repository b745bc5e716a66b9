/*
 * Gets the privacy page and returns it as AppPrivacyModelAPI through the HttpService singleton.
 * The constructor's optional URL, when given, becomes the base address of the shared static
 * HttpClient, with a slash appended.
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
    public class AppPrivacyServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        /// <summary>
        /// This is the same path that AppStaticPageServiceAPI requests for its "Privacy" page.
        /// </summary>
        private const string _appPrivacyService = "pages/privacy?with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppPrivacyServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppPrivacyModelAPI> GetJsonAppPrivacyAsync<T>()
        {
            return await HttpService.GetAsync<AppPrivacyModelAPI>(_appPrivacyService,false); ;
        }
    }
}
