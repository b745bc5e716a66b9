using Newtonsoft.Json;

namespace MelroBex.APIs.Models
{
    /// <summary>
    /// Paging info of a books list response ("meta").
    /// </summary>
    public class MetaModelAPI
    {
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("current_page")]
        public int CurrentPage { get; set; }
        [JsonProperty("last_page")]
        public int LastPage { get; set; }
    }
}
