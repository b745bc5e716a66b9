/*
 * Response envelope whose JSON "data" array fills AppReleases as a list; status and code stay
 * plain strings.
 */
using MelroBex.Core.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelroBex.APIs.Models
{
    public class AppReleasesModelAPI
    {
        [JsonProperty("data")]
        public List<AppRelease>? AppReleases { get; set; }

        public string? status { get; set; }
        public string? code { get; set; }
    }
}
