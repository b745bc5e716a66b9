/*
 * Response envelope whose JSON "data" array fills AppHelpList; status and code are read as
 * strings.
 */
using MelroBex.Core.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelroBex.APIs.Models
{
    public class AppHelpModelAPI
    {
        [JsonProperty("data")]
        public List<AppHelp>? AppHelpList { get; set; }

        public string? status { get; set; }
        public string? code { get; set; }
    }
}
