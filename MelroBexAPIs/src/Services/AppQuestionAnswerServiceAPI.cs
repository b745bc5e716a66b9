/*
 * Fetches question-and-answer entries and returns them as AppQuestionAnswerModelAPI through the
 * HttpService singleton. The constructor sets the base address of a static HttpClient only when
 * given a non-empty URL. Either way, it resets the shared static cache.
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
    public class AppQuestionAnswerServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        /// <summary>
        /// This path is faq at the root of the base address, while AppFQsServiceAPI reads
        /// pages/faq.
        /// </summary>
        private const string _apiAppQuestionAnswerService = "faq?with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppQuestionAnswerServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppQuestionAnswerModelAPI> GetJsonAppQuestionAnswersAsync<T>()
        {
            return await HttpService.GetAsync<AppQuestionAnswerModelAPI>(_apiAppQuestionAnswerService, false); ; ;
        }
    }
}
