/*
 * Fetches the terms-and-conditions page and returns it as AppTermsModelAPI through the HttpService
 * singleton. The constructor's optional URL, with a slash appended, becomes the base address of
 * the shared static HttpClient.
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
    public class AppTermsServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        /// <summary>
        /// This is the same path AppStaticPageServiceAPI uses when asked for "Term".
        /// </summary>
        private const string _appTermsService = "pages/terms-and-conditions?with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppTermsServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppTermsModelAPI> GetJsonAppTermsAsync<T>()
        {
            return await HttpService.GetAsync<AppTermsModelAPI>(_appTermsService,false);
        }
        
    }
}
