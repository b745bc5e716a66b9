using MelroBex.Sqlite.DataModel;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelroBex.APIs.Models
{
    /// <summary>
    /// Books list envelope; the books come from "data" and the paging from "meta".
    /// </summary>
    public class BooksModelAPI
    {
        [JsonProperty("data")]
        public List<Books> Books { get; set; }
        [JsonProperty("meta")]
        public MetaModelAPI Meta { get; set; }
    }
}
