/*
 * Response envelope whose JSON "data" object deserializes into AppAbout, beside string status and
 * code.
 */
using MelroBex.Core.Models;
using Newtonsoft.Json;

namespace MelroBex.APIs.Models
{
    public class AppAboutModelAPI
    {
        [JsonProperty("data")]
        public AppAbout? AppAbout { get; set; }
        public string? status { get; set; }
        public string? code { get; set; }
    }
}
