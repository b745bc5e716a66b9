/*
 * Picks one of three static pages by name, fetches it through the HttpService singleton, and
 * returns it as AppStaticPageModelAPI. The constructor can set the base address of a static
 * HttpClient shared by all instances, and it resets the static cache.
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
    public class AppStaticPageServiceAPI
    {
        static HttpClient client = new HttpClient();
        private static Dictionary<string, dynamic> responseCache;
        private const string _apiAppUsageAgreementService = "pages/usage-agreement?with=translations";
        private const string _apiAppPrivacyService = "pages/privacy?with=translations";
        private const string _apiAppTermService = "pages/terms-and-conditions?with=translations";
        private const string _apiLange = "ar";
        private HttpService HttpService => Singleton<HttpService>.Instance;

        public AppStaticPageServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, dynamic>();
        }
        public async Task<AppStaticPageModelAPI> GetJsonAppStaticPageAsync<T>(string page)
        {
            // Matching is exact and case-sensitive: "UsageAgreement", "Privacy" and "Term" each
            // pick one path. The "Privacy" and "Term" paths equal those of AppPrivacyServiceAPI
            // and AppTermsServiceAPI.
            if (page== "UsageAgreement")
                return await HttpService.GetAsync<AppStaticPageModelAPI>(_apiAppUsageAgreementService, false); 
            else if (page == "Privacy")
                return await HttpService.GetAsync<AppStaticPageModelAPI>(_apiAppPrivacyService, false); 
            else if (page == "Term")
                return await HttpService.GetAsync<AppStaticPageModelAPI>(_apiAppTermService, false);
            
            // Any other name, such as "privacy" or null, returns null without making a request, so
            // callers must check for null.
            return null;
        }
    }
}
