/*
 * Response envelope whose JSON "data" array deserializes into a list of AppFQS, with string status
 * and code.
 */
using MelroBex.Core.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelroBex.APIs.Models
{
    public class AppFQSModelAPI
    {
        [JsonProperty("data")]
        public List<AppFQS>? AppFQSList { get; set; }
        public string? status { get; set; }
        public string? code { get; set; }
    }
}
