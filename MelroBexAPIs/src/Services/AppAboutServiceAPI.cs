/*
 * Fetches the about page from the pages/about endpoint and returns it as AppAboutModelAPI. The
 * request goes through the HttpService singleton. The constructor only sets the base address of a
 * static HttpClient shared by every instance, and gives the static cache a new dictionary.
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
    public class AppAboutServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        private const string _apiAppAboutService = "pages/about";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppAboutServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                // The trailing slash keeps the last segment of the base path when relative URIs
                // are resolved against it.
                client.BaseAddress = new Uri(defaultBaseUrl+"/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }

        public async Task<AppAboutModelAPI> GetJsonAppAboutAsync<T>()
        {
            return await HttpService.GetAsync<AppAboutModelAPI>(_apiAppAboutService,false); ;
        }
    }
}
