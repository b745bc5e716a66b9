/*
 * Retrieves posts from the posts endpoint and returns them as AppNewsModelAPI through the
 * HttpService singleton. Building an instance with a non-empty URL sets the base address of a
 * static HttpClient that all instances share.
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
    public class AppNewsServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        /// <summary>
        /// Only a with=translations query is sent, and no paging or sorting parameters are added
        /// here.
        /// </summary>
        private const string _apiAppNewsService = "posts?with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppNewsServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppNewsModelAPI> GetJsonAppNewsAsync<T>()
        {
            return await HttpService.GetAsync<AppNewsModelAPI>(_apiAppNewsService,false); ;
        }
       
    }
}
