using MelroBex.Core.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelroBex.APIs.Models
{
    /// <summary>
    /// Upgrades envelope; the list is read from "data".
    /// </summary>
    public class AppUpgradesModelAPI
    {
        [JsonProperty("data")]
        public List<AppUpgrade> AppUpgrades { get; set; }

        public string status { get; set; }
        public string code { get; set; }
    }
}
