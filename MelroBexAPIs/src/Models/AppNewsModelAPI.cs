/*
 * Paged response envelope: JSON "data" is an object holding current_page and a second nested
 * "data" array of AppNews items. Both levels bind to the same JSON name.
 */
using MelroBex.Core.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelroBex.APIs.Models
{
    public class AppNewsModelAPI
    {
        public string? status { get; set; }
        public string? code { get; set; }
        [JsonProperty("data")]
        public Maindata? MainData { get; set; }
        public class Maindata
        {
            [JsonProperty("current_page")]
            public int current_page { get; set; }
            
            [JsonProperty("data")]
            public List<AppNews>? data { get; set; }
        }
    }
}
