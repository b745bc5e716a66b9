/*
 * Generic result envelope. Here code is an integer, errors is a list of possibly null strings, and
 * data is a plain string rather than a nested object.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelroBex.APIs.Models
{
    public class ReturnAPIs
    {
        [JsonProperty("status")]
        public string? status { get; set; }
        [JsonProperty("code")]
        public int code { get; set; }
        [JsonProperty("message")]
        public string? message { get; set; }
        [JsonProperty("errors")]
        public List<string?>? errors { get; set; }
        [JsonProperty("data")]
        public string? data { get; set; }
    }
}
