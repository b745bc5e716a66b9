/*
 * Response envelope whose JSON "data" object deserializes into AppStaticPage, with string status
 * and code.
 */
using MelroBex.Core.Models;
using Newtonsoft.Json;

namespace MelroBex.APIs.Models
{
    public class AppStaticPageModelAPI
    {
        [JsonProperty("data")]
        public AppStaticPage? AppStaticPage { get; set; }

        public string? status { get; set; }
        public string? code { get; set; }
    }
}
